using TMPro;
using UnityEngine;

/// <summary>
/// The petition site of the browser. Until the petition is signed it shows the campaign; signing it brings the
/// Ooblet High Council's reply, then a secret message, and the last press closes the browser. On the first
/// visit after the town's tower went up (seeOobnetFirstTime) the page cannot be left before that.
/// </summary>
public class UI_OobnetPetition : UI_OobnetMessage, IRecordInstance
{
    public static UI_OobnetPetition instance;

    public enum View
    {
        campaign,
        ohcReply,
        secretMessage,
    }

    public GameObject campaignView;
    public GameObject ohcReplyView;
    public GameObject secretMessageView;
    public TMP_Text secretMessageText;
    public TMP_Text buttonText;

    View view;

    static TextObject signBtn;
    static TextObject nextBtn;
    static TextObject closeBtn;

    public void RecordInstance()
    {
        instance = this;
    }

    public override void Init()
    {
        base.Init();

        EventChain_Oobnet.EventState state = EventChain_Oobnet.GetES();
        ShowView(state >= EventChain_Oobnet.EventState.sawOobnet ? View.ohcReply : View.campaign);
        canClose = state != EventChain_Oobnet.EventState.seeOobnetFirstTime;
        // A pad reaches the button by selecting it, which scrolls it into view (SimpleScroller2).
        if (!ManagerSingleton<InputController>.I().UsingMouse())
            ManagerSingleton<InputController>.I().SelectThis(interactableButton.gameObject);
    }

    void ShowView(View newView)
    {
        if (signBtn == null)
        {
            signBtn = TextObject.Create("UI_Oobnet/petitionSignBtn", "Sign the petition");
            nextBtn = TextObject.Create("UI_Oobnet/petitionNextBtn", "Next");
            closeBtn = TextObject.Create("UI_Oobnet/petitionCloseBtn", "Log off");
        }

        view = newView;
        campaignView.SetActive(view == View.campaign);
        ohcReplyView.SetActive(view == View.ohcReply);
        secretMessageView.SetActive(view == View.secretMessage);

        switch (view)
        {
            case View.campaign:
                UpdateAddressBar(UI_Oobnet_Purchase.petitionAddress.ToString());
                buttonText.text = signBtn.ToString();
                break;
            case View.ohcReply:
                UpdateAddressBar(UI_Oobnet_Purchase.ohcMessageAddress.ToString());
                TextObject[] reply = { UI_Oobnet_Purchase.ohcMessage0, UI_Oobnet_Purchase.ohcMessage1, UI_Oobnet_Purchase.ohcMessage2, UI_Oobnet_Purchase.ohcMessage3 };
                for (int i = 0; i < ohcMessages.Length && i < reply.Length; i++)
                {
                    ohcMessages[i].text = reply[i].ToString();
                }
                buttonText.text = nextBtn.ToString();
                break;
            case View.secretMessage:
                UpdateAddressBar(UI_Oobnet_Purchase.petitionMessageAddress.ToString());
                secretMessageText.text = UI_Oobnet_Purchase.petitionMessage.ToString();
                buttonText.text = closeBtn.ToString();
                break;
        }
    }

    /// <summary>
    /// The page's button (clickable once scrolled into view): sign, read on, then log off.
    /// </summary>
    public void ClickedButton()
    {
        switch (view)
        {
            case View.campaign:
                if (EventChain_Oobnet.GetES() < EventChain_Oobnet.EventState.sawOobnet)
                {
                    EventChain_Oobnet.SetES(EventChain_Oobnet.EventState.sawOobnet);
                }
                ManagerSingleton<UIManager>.I().GetPanel<UI_Oobnet_SignNotif>().Init(2f);
                ShowView(View.ohcReply);
                break;
            case View.ohcReply:
                ShowView(View.secretMessage);
                break;
            case View.secretMessage:
                CloseOobnet();
                break;
        }
    }

    /// <summary>
    /// Closes the whole browser, which may be barred from closing by cancel until now.
    /// </summary>
    public override void CloseOobnet()
    {
        canClose = true;
        UI_OobnetModal.instance.ForceCloseOobnet(false);
    }
}
