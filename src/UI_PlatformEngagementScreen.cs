/*
 * Runs the "press to start" title screen. Update waits for a Context1 press from the service's
 * Rewired player, then either shows platform sign-in and continues only on success, or continues
 * straight away on platforms without users. m_signingIn blocks repeat presses while sign-in or the
 * transition is under way.
 */
using SoldeNix;
using SoldeNix.PlatformServices;
using Rewired;
using TMPro;
using UnityEngine;

public class UI_PlatformEngagementScreen : UI_Panel, IRecordInstance
{
    private static UI_PlatformEngagementScreen sm_instance;

    [SerializeField]
    private TextMeshProUGUI m_text;

    private bool m_signingIn;
    private CanvasGroup m_group;

    public void RecordInstance() {
        sm_instance = this;
    }

    public void SetTextForPlatform()
    {
        // The ctrl placeholder is replaced for the current control mode, then button sprites are
        // spawned into the text. m_group is found here, so this must run before Update changes its
        // alpha.
        m_text.text = DialogueHelper.CtrlModeSpecificReplacements($"Press *ctrl_Context1* To Start");
        ControlsLibrary.SpawnControlsSpriteText(m_text);
        m_group = GetComponentInChildren<CanvasGroup>();
    }

    private void Start()
    {
        // Adds every connected joystick to the service's Rewired player, so any pad can press
        // start.
        foreach (Joystick joystick in ReInput.controllers.Joysticks)
        {
            ServiceLocator.GetService<ServiceManager>().GetRewiredPlayer().controllers.AddController<Joystick>(joystick.id, true);
        }
    }

    private void Update()
    {
        if (m_signingIn)
        {
            return;
        }

        ServiceManager service;
        ServiceLocator.TryGetService(out service);
        if (service.GetRewiredPlayer().GetButtonDown(RewiredConsts.Action.Context1))
        {
            // Hides the prompt during sign-in; a failed or user-less result shows it again and
            // allows another press.
            m_group.alpha = 0;

            IPlatform platform;
            if (ServiceLocator.TryGetService(out platform) && platform.SupportsUsers)
            {
                m_signingIn = true;
                service.ShowSignInModelAndSetupUser(true, delegate(SignInResult result, IUser user)
                {
                    if (result == SignInResult.SUCCESS && user != null)
                    {
                        TransitionToRealMainMenu();
                    }
                    else
                    {
                        m_signingIn = false;
                        m_group.alpha = 1;
                    }
                } );
            }
            else
            {
                m_signingIn = true;
                TransitionToRealMainMenu();
            }

        }
    }

    private void TransitionToRealMainMenu()
    {
        // The save table of contents is loaded if missing before the callback refreshes bindings,
        // closes this panel and opens the main menu panels.
        OobSave.OobletsTOC.LoadIfNull(() =>
        {
            ServiceManager service;
            ServiceLocator.TryGetService(out service);
            service.UpdateControllerBindings();
            
            BeginClose();

            IUserService userService;
            ServiceLocator.TryGetService(out userService);

            NewMMController.MainMenuPanelsA();
        }, true);
    }    
}
