/*
 * Container for the Oobnet browser, holding one UI_OobnetPage at a time in currentPage. A
 * coroutine swaps pages: it waits for the overlay's loading screen, instantly closes the old page,
 * then opens and initialises the new one. Cancel input goes back to home from any other page and
 * closes the browser from home, unless cannotExit was set in Init. Listeners on the action event
 * are told when the browser closes, with false when it is forced closed for a cutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static UILibrary;

public class UI_OobnetModal : UI_Panel, IRecordInstance
{
    public static UI_OobnetModal instance;

    [Header("Modal Objects")]
    public TMP_Text pageName;
    public Image pageIcon;
    public GameObject scrollBar;


    public UIPanelTween openTween1;
    public UIPanelTween openTween2;
    public UIPanelTween closeTween1;
    public UIPanelTween closeTween2;

    public UI_OobnetPage currentPage;

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Invoked on close; isNormal is false only from ForceCloseOobnet with forCutscene true.
    /// </summary>
    public delegate void DoThis(bool isNormal = true);
    public event DoThis action;

    /// <summary>
    /// Set in Init when opening to the petition or in the first-visit event state. While it is
    /// true, TryBackOobnet shows exitMessage instead of closing from home; ForceCloseOobnet ignores
    /// it.
    /// </summary>
    private bool cannotExit;
    private string exitMessage;

    public void Init(bool openToPetition = false)
    {
        // Requests the overlay panel first, because the page transition waits on
        // UI_OobnetOverlay.instance.
        ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetOverlay>();

        if (openToPetition)
        {
            OpenWebpage(OobnetWebpage.petition, startup: true);
            cannotExit = true;
            exitMessage = "The petition has priority!";
        }
        else
        {
            if (EventChain_Oobnet.GetES() == EventChain_Oobnet.EventState.seeOobnetFirstTime)
            {
                cannotExit = true;
                exitMessage = "Check out the petition before exiting!";
            }
            OpenWebpage(OobnetWebpage.home, startup: true);
        }
    }

    public override void OnPanelIsClosing()
    {
        UI_OobnetOverlay.CloseIfInstanced();
    }

    public static void UpdateMenuHeader(string newName, Sprite newSprite)
    {

    }

    /// <summary>
    /// A request for home while home is current is dropped; any other request, even for the page
    /// already shown, runs a full transition.
    /// </summary>
    public void OpenWebpage(OobnetWebpage page, bool startup = false)
    {
        if ( currentPage as UI_OobnetHome && page == OobnetWebpage.home)
        {
            return;
        }
        StartCoroutine(LoadScreenTransition(page, startup));
    }

    /// <summary>
    /// startup picks openTween1 for the first page and openTween2 after that; a startup petition
    /// uses UILibrary's oobnetPetitionTween instead.
    /// </summary>
    IEnumerator LoadScreenTransition(OobnetWebpage page, bool startup = false)
    {
        yield return StartCoroutine(UI_OobnetOverlay.instance.LoadingScreen());
        
        // Unity's null check skips the close when no page exists yet or the page was destroyed.
        if (currentPage)
        {
            currentPage.BeginInstantClose();
        }

        var tween = startup ? openTween1 : openTween2;

        switch (page)
        {
            case OobnetWebpage.home:

                if (startup)
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetHome>(tween).HomeInit();
                }
                else
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetHome>(tween).HomeInit();
                }


                currentPage = UI_OobnetHome.instance;
                break;
            case OobnetWebpage.furniture:
                ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetFurniture>(tween).Init();
                currentPage = UI_OobnetFurniture.instance;
                break;
            case OobnetWebpage.clothes:
                ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetClothes>(tween).Init();
                currentPage = UI_OobnetClothes.instance;
                break;
            case OobnetWebpage.groceries:
                ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetGroceries>(tween).Init();
                currentPage = UI_OobnetGroceries.instance;
                break;
            case OobnetWebpage.plennys:
                ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetPlennys>(tween).Init();
                currentPage = UI_OobnetPlennys.instance;
                break;
            case OobnetWebpage.petition:
                if (startup)
                {
                    var petitionTween = UILibrary.Get().oobnetPetitionTween;
                    ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetPetition>(petitionTween).Init();
                }
                else
                {
                    ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetPetition>(tween).Init();

                }

                currentPage = UI_OobnetPetition.instance;
                break;

        }
    }

    /// <summary>
    /// TryBackOobnet decides whether a cancel press does anything.
    /// </summary>
    void Update()
    {
        InputController inputCtrl;
        Rewired.Player inputPlayer;
        InputController.GetInputObjects(out inputCtrl, out inputPlayer);
        if (inputCtrl.CancelBtn(inputPlayer))
        {
            TryBackOobnet();
        }
    }

    /// <summary>
    /// Returns when the current page forbids closing, or when another modal is above both this
    /// modal and the current page. From a page other than home it goes to home. From home it closes
    /// the page and the modal and invokes action with its default true, or shows exitMessage when
    /// cannotExit is set.
    /// </summary>
    public void TryBackOobnet()
    {
        if (currentPage != null && !currentPage.canClose)
            return;
        
        if (ManagerSingleton<UIManager>.I().highestModal != this
            && ManagerSingleton<UIManager>.I().highestModal != currentPage)
            return;

        if ( currentPage as UI_OobnetHome == null)
        {
            OpenWebpage(OobnetWebpage.home);
        }
        else
        {
            if ( cannotExit )
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(
                    exitMessage);
                return;
            }
            currentPage.BeginClose();
            BeginClose();
            action?.Invoke();
        }
    }

    /// <summary>
    /// Closes regardless of canClose, cannotExit or modal order; currentPage must be set.
    /// </summary>
    public void ForceCloseOobnet(bool forCutscene = true)
    {
        currentPage.BeginClose();
        BeginClose();

        if ( forCutscene )
            action?.Invoke(false);
        else
            action?.Invoke(true);
    }
}
