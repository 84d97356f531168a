/*
 * Oobnet landing page. HomeInit sets the address bar, draws the logo in four colours and shows the
 * petition tab only once the Oobnet event chain reaches its oobnetEvents state. It also labels the
 * five shop buttons. Each Clicked handler asks UI_OobnetModal to open the matching webpage.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_OobnetHome : UI_OobnetPage, IRecordInstance
{
    public static UI_OobnetHome instance;

    public GameObject petitionTab;
    public TMP_Text[] oobleLogo;

    public GameObject furnBtn;
    public GameObject clothingBtn;
    public GameObject groceryBtn;
    public GameObject petitionBtn;
    public GameObject plennysBtn;

    public void RecordInstance()
    {
        instance = this;
    }

    public void HomeInit(Texture2D screenshot = null)
    {
        UpdateAddressBar(UI_Oobnet_Purchase.homeAddress.ToString());

        base.Init();

        // Four colours parsed from hex strings are passed to RenderRainbowText.
        Color[] rainbow = new Color[4];
        ColorUtility.TryParseHtmlString("#43b5ff", out rainbow[0]);
        ColorUtility.TryParseHtmlString("#ff688d", out rainbow[1]);
        ColorUtility.TryParseHtmlString("#fff0a6", out rainbow[2]);
        ColorUtility.TryParseHtmlString("#6be4a0", out rainbow[3]);

        // Both logo texts get the same string, but only the first one is coloured.
        oobleLogo[0].text = UI_Oobnet_Purchase.oobleLogoString.ToString();
        oobleLogo[1].text = oobleLogo[0].text;
        NewRainbowText.RenderRainbowText(rainbow, oobleLogo[0]);

        // The tab's parent object is toggled, not the tab itself.
        if (EnablePetitionTab())
        {
            petitionTab.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            petitionTab.transform.parent.gameObject.SetActive(false);
        }

        BtnString(furnBtn, UI_Oobnet_Purchase.furnitureBtn.ToString());
        BtnString(clothingBtn, UI_Oobnet_Purchase.clothingBtn.ToString());
        BtnString(groceryBtn, UI_Oobnet_Purchase.groceryBtn.ToString());
        BtnString(petitionBtn, UI_Oobnet_Purchase.petitionBtn.ToString());
        BtnString(plennysBtn, UI_Oobnet_Purchase.plennysBtn.ToString());

    }

    /// <summary>
    /// Writes to the first TMP_Text found under the button root.
    /// </summary>
    void BtnString (GameObject btnRoot, string str)
    {
        btnRoot.GetComponentInChildren<TMP_Text>().text = str;
    }

    /// <summary>
    /// Depends on EventState ordering: every state at or after oobnetEvents enables the tab.
    /// </summary>
    bool EnablePetitionTab()
    {
        return EventChain_Oobnet.GetES() >= EventChain_Oobnet.EventState.oobnetEvents;
    }

    /// <summary>
    /// Each handler goes through the modal, which ignores a request for home while home is already
    /// showing.
    /// </summary>
    public void ClickedFurniture()
    {
        UI_OobnetModal.instance.OpenWebpage(UILibrary.OobnetWebpage.furniture);
    }
    public void ClickedClothes()
    {
        UI_OobnetModal.instance.OpenWebpage(UILibrary.OobnetWebpage.clothes);
    }
    public void ClickedGroceries()
    {
        UI_OobnetModal.instance.OpenWebpage(UILibrary.OobnetWebpage.groceries);
    }
    public void ClickedPlennys()
    {
        UI_OobnetModal.instance.OpenWebpage(UILibrary.OobnetWebpage.plennys);
    }
    public void ClickedPetition()
    {
        UI_OobnetModal.instance.OpenWebpage(UILibrary.OobnetWebpage.petition);
    }
}
