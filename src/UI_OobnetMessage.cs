/*
 * Base page for Oobnet messages; its button is interactable only while the scroller's
 * IsOutsideBounds check, with a margin of 40, returns -1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_OobnetMessage : UI_OobnetPage
{
    public Button interactableButton;

    public SimpleScroller2 scroller;

    public TMP_Text[] ohcMessages;
    public virtual void CloseOobnet()
    {

    }

    void Update()
    {
        bool interactable = ( scroller.IsOutsideBounds(interactableButton.transform as RectTransform, 40) == -1 );
        interactableButton.interactable = interactable;
    }
}
