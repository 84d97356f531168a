/*
 * Computer that opens the Oobnet modal once the Oobnet event chain is past turnOn. Update re-reads
 * the chain state every frame, so CanBeInteractedWith follows it. Interacting starts a frameless
 * cutscene and opens the modal. For normal browsing, the modal's action brings the player back
 * through ZoomExitComputer.
 */
using System.Collections;
using UnityEngine;

public class Oobnet_Interactor : MonoBehaviour, IInteractable
{
    public OobnetSignal oobnetSignal;
    EventChain_Oobnet.EventState gottenState;

    public Transform camStartPoint;
    public Transform camEndPoint;

    public CameraSetting zoomOobnetSetting;
    public Camera mainCamera;

    public void Start()
    {
        Debug.Log("Start called");
        gottenState = EventChain_Oobnet.GetES();
        // Past turnOn the signal particles are turned off once at start; Update doesn't repeat
        // this.
        if (gottenState > EventChain_Oobnet.EventState.turnOn)
        {
            oobnetSignal.DisableParticles();
        }
    }    
    
    public void Update()
    {
        gottenState = EventChain_Oobnet.GetES();
    }

    public bool CanBeInteractedWith()
    {
        return gottenState > EventChain_Oobnet.EventState.turnOn;
    }

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += BrowseTheWeb;
    }

    void BrowseTheWeb(PlayerInteraction i)
    {
        StartCoroutine(ZoomCutscene());
    }

    public void BrowsePetitionSite()
    {
        StartCoroutine(ZoomCutscene(true));
    }

    /// <summary>
    /// True restores normal state and the camera through ExitComputer, while false only shows the
    /// player again. Both unsubscribe, so each subscription is handled once.
    /// </summary>
    private void ZoomExitComputer(bool isNormal)
    {
        if (isNormal)
        {
            StartCoroutine(ExitComputer());
        }
        else
        {
            Player.instance.BeVisible(true);
            UI_OobnetModal.instance.action -= ZoomExitComputer;
        }
    }

    IEnumerator ExitComputer()
    {
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal);
        CameraLerp.instance.ChangeTargetToPlayer();
        CameraLerp.instance.DefaultState();
        CameraLerp.instance.Zoom(1f, true);
        CameraLerp.instance.InstantSnapToState();
        CameraLerp.instance.Zoom(-1f);
        Player.instance.BeVisible(true);
        UI_OobnetModal.instance.action -= ZoomExitComputer;
        yield break;
    }

    IEnumerator ZoomCutscene(bool loadPetition = false)
    {
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);

        if (!loadPetition)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetModal>().Init();
            UI_OobnetModal.instance.action += ZoomExitComputer;
        }
        else
        {
            // The petition variant subscribes nothing, so closing that modal doesn't run
            // ZoomExitComputer.
            ManagerSingleton<UIManager>.I().GetPanel<UI_OobnetModal>().Init(true);
        }

        yield break;
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }

    public Texture2D CaptureImage()
    {
        return null;
        
    }
}
