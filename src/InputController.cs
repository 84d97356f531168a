/*
 * Central per-frame input hub built on Rewired and Unity input. Each Update fetches the Rewired
 * player and updates registered interactables. It then switches between controller and
 * keyboard-and-mouse schemes (asking for confirmation), drives cursor visibility and UI hover
 * selection, raycasts the mouse into the world, and picks the nearest interactable the player
 * faces. It routes context, pause, precision and menu buttons before moving the player. Small
 * wrapper methods expose named Rewired actions, with edge detection for axes used as buttons, and
 * a developer-only alternate free camera detaches Camera.main and flies it from its own actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine.Events;
using static InputSpritesLibrary;
using Rewired.ControllerExtensions;
using SoldeNix;
using SoldeNix.PlatformServices;

/// <summary>
/// Singleton MonoBehaviour; other code reaches it through InputController.I() and asks it for input
/// instead of calling Rewired directly.
/// </summary>
public class InputController : ManagerSingleton<InputController>
{
	Camera cam;
	EventSystem eventSystem;
	DeveloperSettings developerSettings;
	[HideInInspector]
	public Interactable lookingAt;
	/// <summary>
	/// Filled by RegisterInteractable and walked every frame by UpdateInteractables; created lazily
	/// on the first registration, so it stays null in a scene with no interactables.
	/// </summary>
	List<Interactable> interactablesInCurrentScene;
	Vector3 lastMouseCoordinate = Vector3.zero;
	/// <summary>
	/// Hotbar number keys, filled in Start; the array index is the hotbar slot passed to
	/// SelectHotbarItem.
	/// </summary>
	KeyCode[] keycodes;

	/// <summary>
	/// Result of the last main-camera mouse raycast; only meaningful while hittingSomething is
	/// true.
	/// </summary>
	RaycastHit hit;
	RaycastHit uiHit;
	Vector3 roundedHitPoint;
	bool hittingSomething = false;

	public bool inPrecisionMode = false;
	public bool playerControlsEscaped = false;

	float lastRefresh = 0.0f;
	public float rotSpeed = 10f;

	/// <summary>
	/// Unscaled time after which the mouse counts as asleep; pushed forward each time the mouse
	/// moves.
	/// </summary>
	float mouseShouldSleepAt = 0.0f;
	public LayerMask raycastMask;

	public bool mouseIsSleeping = false;
	public bool mouseIsMoving = false;
	Rewired.Player cached_Controller;

	bool mouseSleepingPrev = false;

	/* Controller settings */
	bool allowMouseForController = false;

	/// <summary>
	/// Last joystick seen active while in the controller scheme, used to notice when a different
	/// pad is picked up.
	/// </summary>
	Controller prevController = null;

	/// <summary>
	/// Scheme in force before an automatic switch, restored by DontSwitch or StopAsking if the
	/// player declines.
	/// </summary>
	DeveloperSettings.ControlScheme toRevertTo;

	Controller otherController = null;

	/// <summary>
	/// Seconds of input from a device that does not match the current scheme; crossing 3 opens the
	/// switch dialog. Negative values act as a cooldown, because the reset to zero only happens
	/// when the timer is positive.
	/// </summary>
	float inputWarningTimer = 0.0f;
	float controllerWarningTimer = 0.0f;

	public float vib0 = 0f;
	public float vib1 = 0f;




	/// <summary>
	/// Latch for AllContextButtonsDown so the three-button chord reports once per press rather than
	/// every frame it is held.
	/// </summary>
	bool allContextWereDown = false;
	float nextTimeCanMove = 0.0f;
	Vector3 playerTarget;
	Interactable wasLookingAt;
	float lastLookatChange = 0f;

	
	public float testClamper = 1.2f;
	public float angleThreshold = 45f;
	public float testAmount = 1f;
	public float timeHalt = 0.25f;
	public float angleThreshold2 = 30f; /*Angle cutoff for context based move*/
	/// <summary>
	/// Runs before Start, so the raycast mask is valid before the first Update.
	/// </summary>
	private void Awake()
	{
		developerSettings = DeveloperSettings.Get();
		RaycastDefault();
		SingletonBehaviour();
		bool hasUserService = ServiceLocator.TryGetService<IUserService>(out IUserService userService);
		// With no joystick connected on a platform whose user service requires binding to a
		// controller user, fall back to keyboard and mouse at startup.
		if (Rewired.ReInput.controllers.Joysticks.Count == 0)
		{
			if (hasUserService && userService.RequiresControllerUserBinding)
			{
				MetaManager.I().SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse);
			}
		}
	}

    /// <summary>
    /// Subscription is tied to enable state so a disabled or destroyed controller no longer
    /// receives Rewired connection events.
    /// </summary>
    private void OnEnable()
	{
		Rewired.ReInput.ControllerConnectedEvent += ControllerConnected;
		Rewired.ReInput.ControllerDisconnectedEvent += ControllerDisconnected;
	}
	private void OnDisable()
	{
		Rewired.ReInput.ControllerConnectedEvent -= ControllerConnected;
		Rewired.ReInput.ControllerDisconnectedEvent -= ControllerDisconnected;
	}

	/// <summary>
	/// Alerts are suppressed while a remapping UI exists, since remapping can itself connect or
	/// disconnect devices. Console builds show a generic message instead of the device name.
	/// </summary>
	void ControllerConnected(ControllerStatusChangedEventArgs args)
	{
		if (FindObjectOfType<UI_Remapping>()) { return; }
		string display = UI_Settings.controllerConnectedAlert.ToString(args.name);
		if (BuildProperties.console)
		{
			display = UI_Settings.controllerConnected_generic.ToString();
		}
		UIManager.I().GetPanel<UI_ErrorTip>().Init(display, 3, false, true, false);
		// Controller enabling is deferred to the next frame through UpdateControllersDelay rather
		// than done inside the event handler.
		StartCoroutine(UpdateControllersDelay());
	}
	void ControllerDisconnected(ControllerStatusChangedEventArgs args)
	{
		if (FindObjectOfType<UI_Remapping>()) { return; }

		string display = UI_Settings.controllerDisconnectedAlert.ToString(args.name);
		if (BuildProperties.console)
		{
			display = UI_Settings.controllerDisconnected_generic.ToString();
		}
		UIManager.I().GetPanel<UI_ErrorTip>().Init(display, 3, false, true, false);
		StartCoroutine(UpdateControllersDelay());
	}

	/// <summary>
	/// Yielding 0 waits exactly one frame before re-evaluating which joysticks are enabled.
	/// </summary>
	public IEnumerator UpdateControllersDelay()
	{
		yield return 0;
		UpdateAvailableControllers();
	}
	/// <summary>
	/// Swaps the mask used by CastRay_MainCam; RaycastDefault restores it.
	/// </summary>
	public void RaycastCreaturesOnly()
	{
		raycastMask = DataLibrary.Get().mobletsRaycastMask;
	}
	public void RaycastDefault()
	{
		raycastMask = DataLibrary.Get().defaultRaycastMask;
	}
	public void SceneBeginLoad()
	{
		// Empties the spatial index before the next scene's interactables register into it.
		Interactable.interactablesQuadTree.Clear();
	}
	public void SceneLoaded()
	{
		// Interactables destroyed by the scene change become Unity-null; pruning them keeps
		// UpdateInteractables from touching dead objects.
		interactablesInCurrentScene = HelperMonkey.ClearNulls(interactablesInCurrentScene);
		NewFreeCam.freeCamRunning = false;
	}

	/// <summary>
	/// Every registered interactable gets a per-frame update with the current player, except during
	/// battle. Update calls this before the 1.5 second start-up gate, so it runs from the first
	/// frame.
	/// </summary>
	void UpdateInteractables(Rewired.Player controller)
	{
		if (BattleHandler.currentlyInBattle) { return; }
		if (interactablesInCurrentScene == null) { return; }
		for (int i = 0; i < interactablesInCurrentScene.Count; i++)
		{
			interactablesInCurrentScene[i].UpdateInteractable(this, controller);
		}
	}

	void Start()
	{
		// Order matters: Alpha1 is slot 0 and Alpha0 is slot 9, matching keyboard layout left to
		// right.
		keycodes = new KeyCode[]
		{
   			KeyCode.Alpha1,
   			KeyCode.Alpha2,
   			KeyCode.Alpha3,
   			KeyCode.Alpha4,
   			KeyCode.Alpha5,
   			KeyCode.Alpha6,
   			KeyCode.Alpha7,
   			KeyCode.Alpha8,
   			KeyCode.Alpha9,
       		KeyCode.Alpha0
		    };
		cam = Camera.main;
		UpdateAvailableControllers();
	}

	/// <summary>
	/// Lazily caches the scene EventSystem; a destroyed one compares equal to null in Unity, so it
	/// is looked up again.
	/// </summary>
	public EventSystem GetEventSystem()
	{
		if (eventSystem == null)
		{
			eventSystem = FindObjectOfType<EventSystem>();
		}
		return eventSystem;
	}




	public void RegisterInteractable(Interactable i)
	{
		if (interactablesInCurrentScene == null)
		{
			interactablesInCurrentScene = new List<Interactable>();
		}
		interactablesInCurrentScene.Add(i);
	}

	/// <summary>
	/// Runs only on desktop builds. It has three stages: wake or sleep the mouse by movement, set
	/// cursor visibility and lock, then update UI hover and selection from a pointer raycast.
	/// </summary>
	void MouseBehaviour_Update()
	{
		//mouse visibility determination
		float sqrDelta = (Input.mousePosition - lastMouseCoordinate).sqrMagnitude;
		// Squared distance of 0.1 pixels is the wake threshold. Smaller jitter does not wake the
		// mouse, but any nonzero delta still counts as movement for the hover selection below.
		if (sqrDelta > 0.1f)
		{
			mouseIsMoving = true;
			mouseIsSleeping = false;
			// Idle time before the cursor hides: 5 seconds normally, 2 seconds when the scheme is
			// controller.
			float idleDuration = 5f;
			if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.controller)
			{
				idleDuration = 2f;
			}
			mouseShouldSleepAt = Time.unscaledTime + idleDuration;
		}
		else
		{
			mouseIsMoving = false;
		}
		if (Time.unscaledTime > mouseShouldSleepAt)
		{
			mouseIsSleeping = true;
		}
		lastMouseCoordinate = Input.mousePosition;

		var mouseLockState = CursorLockMode.None;
		if (UsingMouse())
		{
			// With dontOverrideCursorVisibility set (the alternate free camera sets it) the cursor
			// stays hidden in the mouse scheme.
			if (!dontOverrideCursorVisibility)
			{
				Cursor.visible = !mouseIsSleeping;
			}
			else
			{
				Cursor.visible = false;
			}
			mouseLockState = CursorLockMode.None;
		}
		else
		{
			if (!dontOverrideCursorVisibility)
			{
				Cursor.visible = false;
			}
			// allowMouseForController lets the cursor show on movement even in controller scheme;
			// otherwise it is hidden and locked.
			if (allowMouseForController)
			{
				Cursor.visible = !mouseIsSleeping;
			}

			mouseLockState = CursorLockMode.Locked;
		}

		// PC builds never lock the cursor, whatever the scheme.
		if (BuildProperties.pc)
		{
			mouseLockState = CursorLockMode.None;
		}
		Cursor.lockState = mouseLockState;

		//State update behaviour
		PointerEventData pointer = new PointerEventData(EventSystem.current);
		pointer.position = Input.mousePosition;
		List<RaycastResult> raycastResults = new List<RaycastResult>();
		EventSystem.current.RaycastAll(pointer, raycastResults);
		// Sorted nearest-first so the first result fixes the base canvas and the first matching
		// Selectable wins.
		raycastResults = raycastResults.OrderBy(x => x.distance).ToList();
		if (raycastResults.Count > 0)
		{
			bool chosen = false;
			Canvas baseCanvas = null;
			foreach (RaycastResult result in raycastResults)
			{
				if (baseCanvas == null)
				{
					baseCanvas = result.gameObject.GetComponentInParent<Canvas>();
				}
				// Sends pointer-exit to a hovered element when any of these holds: the scheme is
				// controller, the mouse is perfectly still and the element is not the selection,
				// or the mouse fell asleep this very frame. This clears hover highlights that
				// mouse input would otherwise leave behind. Text fields are skipped so typing
				// focus is not disturbed.
				if ((MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.controller)
					|| ((sqrDelta == 0) && ((EventSystem.current.currentSelectedGameObject != result.gameObject))
					|| (mouseIsSleeping && !mouseSleepingPrev && (EventSystem.current.currentSelectedGameObject != result.gameObject))))
				{
					if (!InputFieldIsSelected())
					{
						ExecuteEvents.Execute(result.gameObject, pointer, ExecuteEvents.pointerExitHandler);

					}
				}

				// Hover selects the first interactable Selectable on the same canvas as the
				// nearest hit, but only while the mouse moved this frame and the cursor is shown.
				if (sqrDelta != 0 && Cursor.visible && !chosen && (result.gameObject.GetComponentInParent<Canvas>() == baseCanvas))
				{
					if ((result.gameObject.GetComponent<Selectable>()) && result.gameObject.GetComponent<Selectable>().interactable && !InputFieldIsSelected())
					{
						chosen = true;
						EventSystem.current.SetSelectedGameObject(result.gameObject);
					}
				}

			}
			//Checking nothing not selected
			if (!chosen && Cursor.visible && sqrDelta != 0 && !InputFieldIsSelected())
			{
				EventSystem.current.SetSelectedGameObject(null);
			}
		}


		// Remembered so the just-fell-asleep case above fires on one frame only.
		mouseSleepingPrev = mouseIsSleeping;
	}

	/// <summary>
	/// True when the focused UI object has a legacy InputField or a TextMeshPro input field.
	/// </summary>
	bool InputFieldIsSelected()
	{
		var currentSelectedObject = EventSystem.current.currentSelectedGameObject;
		return currentSelectedObject != null && (currentSelectedObject.GetComponent<InputField>() != null || currentSelectedObject.GetComponent<TMP_InputField>() != null);
	}

	/// <summary>
	/// Enabling also marks the mouse asleep, so the cursor stays hidden until the mouse actually
	/// moves.
	/// </summary>
	public void AllowMouseForController(bool allowMouse)
	{
		allowMouseForController = allowMouse;
		if (allowMouse)
		{
			mouseIsSleeping = true;
		}
	}

	public bool AnyInput(Rewired.Player controller)
	{
		if (controller.GetAnyButton() || controller.GetAnyNegativeButton())
		{
			return true;
		}
		return false;
	}

	public void SelectThis(GameObject btn)
	{
		GetEventSystem().SetSelectedGameObject(btn);
	}

	/// <summary>
	/// Called every frame from Update; playerControlsEscaped ends up true whenever the game is
	/// outside its normal state or a fade is running.
	/// </summary>
	public void CheckGameState()
	{
		if (ServiceSingleton<GameManager>.I().InNormalState() && !FadeIsCurrentlyFading())
		{
			EnablePlayerController();
		}
		else
		{
			DisablePlayerController();
		}
	}

	/// <summary>
	/// Static and null-safe: with no FadeInFadeOut instance there is no fade.
	/// </summary>
	public static bool FadeIsCurrentlyFading()
	{
		if (FadeInFadeOut.instance == null) { return false; }
		return (FadeInFadeOut.instance.alreadyFading || FadeInFadeOut.SortaBlack());
	}

	const int DebugSpeedActionId = RewiredConsts.Action.DebugSpeed;
	/// <summary>
	/// Only active with developer tools on and after the service locator finished initializing; the
	/// middle mouse button also triggers it.
	/// </summary>
	public bool DebugSpeedGame()
	{
		if (!developerSettings.PrettyDevTools()) { return false; }
		if (SoldeNix.ServiceLocator.IsInitialized != SoldeNix.ServiceLocator.ServiceInitializationStatus.Completed)
		{
			return false;
		}
		return (Controller().GetButton(DebugSpeedActionId) || Input.GetMouseButton(2));
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public Rewired.Player Controller()
	{
		return ServiceLocator.GetService<ServiceManager>().GetRewiredPlayer();
	}
    /// <summary>
    /// Unknown build types fall to default and count as desktop; only the listed console types
    /// return false.
    /// </summary>
    bool BuildIsDesktop()
	{
		switch (developerSettings.buildType)
		{
			case DeveloperSettings.BuildType.steam:
			case DeveloperSettings.BuildType.none:
			case DeveloperSettings.BuildType.egs:
			default:
				return true;
			case DeveloperSettings.BuildType.Switch:
			case DeveloperSettings.BuildType.xboxOne:
			case DeveloperSettings.BuildType.xboxSeries:
				return false;
		}
	}
	/// <summary>
	/// Null-safe variant used where GameManager may not exist yet; its result is passed to
	/// SetControlSchemeTo when a switch is confirmed.
	/// </summary>
	bool GameIsRunning()
	{
		return (ServiceSingleton<GameManager>.instance != null && ServiceSingleton<GameManager>.instance.gameRunning);
	}
	/// <summary>
	/// Two parts. First, in controller scheme on desktop, follow which joystick is in use and drop
	/// to keyboard and mouse if none has been active. Second, during play, the main menu or
	/// non-game scenes, count how long a device of the other kind keeps being used and, after 3
	/// seconds, switch the scheme and ask the player to confirm.
	/// </summary>
	void AutoSwitchControlSchemes(Rewired.Player controller)
	{
		bool isPlayingTheFuckingGame = ServiceSingleton<GameManager>.I().gameRunning && !ManagerSingleton<UIManager>.I().modalOpen;

		if (!ServiceSingleton<GameManager>.I().InNormalState())
		{
			isPlayingTheFuckingGame = false;
		}

		// Null when no joystick has been active for this player.
		Controller latestController = controller.controllers.GetLastActiveController(ControllerType.Joystick);
		MetaManager meta = MetaManager.I();
		if (meta.ControlScheme() == DeveloperSettings.ControlScheme.controller && BuildIsDesktop())
		{
			if (latestController != null)
			{
				// Only a change of pad updates the configured controller id; the first pad seen
				// just initializes prevController.
				if (prevController != null && latestController != prevController)
				{
					if (!FindObjectOfType<UI_Remapping>())
					{
						MetaManager.I().SetControllerIdTo(latestController.id);
					}
				}
				prevController = latestController;
			}
			else
			{
				meta.SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse);
			}
		}

		bool mainMenuOpen = UI_NewMainMenu.instance != null;
		bool inNonGameScene = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.reuseableNonGameScenes;
		if (!(isPlayingTheFuckingGame || mainMenuOpen || inNonGameScene))
		{
			return;
		}
		// While a confirmation dialog is open the timer does not grow, so a second dialog is never
		// stacked on the first.
		if (UI_ConfirmationDialog.instance != null)
		{
			return;
		}

		if (!BuildIsDesktop())
		{
			return;
		}

		Controller latestAbsoluteController = controller.controllers.GetLastActiveController();
		bool anythingIsHappening = false;

		if(latestAbsoluteController == null)
		{
			return;
		}

		// The device counts as active only if its last activity time equals Rewired's current
		// unscaled time, meaning it was used this frame.
		if (latestAbsoluteController.GetLastTimeActive() == ReInput.time.unscaledTime)
		{
			anythingIsHappening = true;
		}

		// Keyboard-only is promoted to keyboard and mouse whenever the checks above pass.
		if (meta.ControlScheme() == DeveloperSettings.ControlScheme.justKeyboard)
		{
			meta.SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse);
		}

		// True when the last active device does not fit the current scheme: keyboard or mouse
		// while in controller scheme, or a joystick while in either keyboard scheme.
		bool inMatchingMode = false;

		if (meta.ControlScheme() == DeveloperSettings.ControlScheme.controller)
		{
			if (latestAbsoluteController.type == ControllerType.Keyboard || latestAbsoluteController.type == ControllerType.Mouse)
			{
				inMatchingMode = true;
			}
		}
		else
		{
			if (latestAbsoluteController.type == ControllerType.Joystick)
			{
				inMatchingMode = true;
			}
		}


		


		if (inMatchingMode)
		{
			// Only frames with actual mismatched input add time; e.g. 3 seconds of continuous pad
			// input at 60 fps is about 180 frames before the prompt.
			if (anythingIsHappening)
			{
				inputWarningTimer += Time.unscaledDeltaTime;
			}
		}
		else
		{
			// Reset only a positive timer, so the negative cooldowns set by DontSwitch and
			// StopAsking survive frames of matching input.
			if (inputWarningTimer > 0.0f)
			{
				inputWarningTimer = 0.0f;
			}
		}

		float inputWarningThreshold = 3f;
		if (inputWarningTimer > inputWarningThreshold)
		{
			if (latestAbsoluteController.type == ControllerType.Joystick)
			{
				// The scheme switches immediately, before the answer; confirming keeps it, and
				// both cancel handlers restore toRevertTo.
				toRevertTo = meta.ControlScheme();
				meta.SetControlSchemeTo(DeveloperSettings.ControlScheme.controller);
				UIManager.I().GetPanel<UI_ConfirmationDialog>(priority: 2).Init(UI_Settings.gamepadAlert.ToString());
				UI_ConfirmationDialog.instance.action += SwitchToController;
				UI_ConfirmationDialog.instance.cancelAction += DontSwitch;
				UI_ConfirmationDialog.instance.altCancelAction += StopAsking;
				return;
			}
			else
			{
				if (latestAbsoluteController.type == ControllerType.Keyboard || latestAbsoluteController.type == ControllerType.Mouse)
				{
					toRevertTo = meta.ControlScheme();
					meta.SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse);
					UIManager.I().GetPanel<UI_ConfirmationDialog>(priority: 2).Init(UI_Settings.kbmAlert.ToString());
					UI_ConfirmationDialog.instance.action += SwitchToKBM;
					UI_ConfirmationDialog.instance.cancelAction += DontSwitch;
					UI_ConfirmationDialog.instance.altCancelAction += StopAsking;
					return;
				}
			}
		}
	}
	/// <summary>
	/// Restores controller enabling and sets the same -10 cooldown as DontSwitch, so another prompt
	/// needs 13 seconds of mismatched input.
	/// </summary>
	void DontSwapController()
	{
		UpdateAvailableControllers();
		inputWarningTimer = -10f;
	}
	/// <summary>
	/// Adopts otherController as the configured pad and re-applies joystick enabling;
	/// otherController must be set first.
	/// </summary>
	void SwapController()
	{
		MetaManager.I().SetControllerIdTo(otherController.id);
		UpdateAvailableControllers();
	}
	void StopChecking()
	{
		// Sets controllerWarningTimer far negative; nothing in this class reads it.
		controllerWarningTimer = -666f;
	}
	/// <summary>
	/// Revert plus a cooldown: from -10 the timer needs more than 13 seconds of mismatched input to
	/// pass the threshold of 3 again.
	/// </summary>
	void DontSwitch()
	{
		MetaManager.I().SetControlSchemeTo(toRevertTo);
		inputWarningTimer = -10f;
	}
	/// <summary>
	/// Same revert, but the cooldown is so large that, at one second per second of input, another
	/// prompt is practically never reached.
	/// </summary>
	void StopAsking()
	{
		MetaManager.I().SetControlSchemeTo(toRevertTo);
		inputWarningTimer = -10000000000f;
	}
	void SwitchToKBM()
	{
		MetaManager.I().SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse, GameIsRunning());
	}
	void SwitchToController()
	{
		MetaManager.I().SetControlSchemeTo(DeveloperSettings.ControlScheme.controller, GameIsRunning());
	}
	/// <summary>
	/// Frame loop. Order matters: raycast and look-at are refreshed before any button routing uses
	/// hit or lookingAt, and everything from precision mode down is skipped while controls are
	/// escaped or a modal is open.
	/// </summary>
	void Update()
	{
		cached_Controller = Controller();
		UpdateInteractables(cached_Controller);
		// For the first 1.5 seconds of game time only interactables update; scheme switching,
		// cursor and buttons wait.
		if(Time.time < 1.5f)   //Initialization window
		{
			return;
		}
		if (cached_Controller == null) { return; }
		AutoSwitchControlSchemes(cached_Controller);
		VibrateTest();

		AltFreeCamUpdate(cached_Controller);

		if (cached_Controller.GetButtonDown("DevTools"))
		{
			developerSettings.BulkDevTools();
		}

		// A selected UI object that became inactive is cleared so keyboard or pad navigation does
		// not stay stuck on a hidden element.
		if ((GetEventSystem().currentSelectedGameObject != null) && !GetEventSystem().currentSelectedGameObject.activeInHierarchy)
		{
			SelectThis(null);
		}
		// Camera.main can be missing during scene changes; the rest of the frame needs it for
		// raycasts.
		if (!cam)
		{
			cam = Camera.main;
			if (!cam) { return; }

		}
		if (!NewFreeCam.freeCamRunning && developerSettings.PrettyDevTools() && NewFreeCam.ToggleCombo())
		{
			NewFreeCam.ToggleFreeCam();
		}
		if (developerSettings.PrettyDevTools())
		{
			if (LaunchAltFreecam(cached_Controller))
			{
				ToggleAlternateFreeCam();
			}
			if (ResetAltFreecam(cached_Controller))
			{
				RevertAFC();
			}
		}

		CheckGameState();

		if (BuildIsDesktop())
		{
			MouseBehaviour_Update();
		}
		
		CastRay_MainCam();

		GetLookAt();

		


		PlaceableItemRotate(cached_Controller);
		if (playerControlsEscaped || ManagerSingleton<UIManager>.I().modalOpen) { return; }
		DeterminePrecisionMode();
		// Context buttons act on the world only when no UI element is selected, so the same press
		// does not both click a button and interact.
		if (ContextBtn1(cached_Controller))
		{
			if (GetEventSystem().currentSelectedGameObject == null)
			{
				SubmitButtonBehaviour(0);
			}
		}
		if (ContextBtn2(cached_Controller))
		{
			if (GetEventSystem().currentSelectedGameObject == null)
			{
				SubmitButtonBehaviour(1);
			}
		}
		if (ContextBtn3(cached_Controller))
		{
			if (GetEventSystem().currentSelectedGameObject == null)
			{
				SubmitButtonBehaviour(2);
			}
		}
		// Pause leaves precision mode instead of opening the pause menu when precision mode is on.
		if (PauseBtn(cached_Controller))
		{
			if (!inPrecisionMode)
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_PauseMenu>();
			}
			else
			{
				ExitPrecisionMode();
			}
		}
		// Runs after DeterminePrecisionMode, so a precision press that toggles the mode also
		// reaches PlaceItemHelper.TryEdit in the same frame.
		if (PercisionBtn(cached_Controller))
		{
			PlaceItemHelper.TryEdit();
		}
		if (DecorateBtn(cached_Controller))
		{
			UI_NewFurnitureEditor.TryFurnish(false);
		}
		if (!NewFreeCam.freeCamRunning && GrumboireBtn(cached_Controller))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireModal>().OpenLast();
		}
		

		InventoryKeyCodes();
		WASDControls();
	}

	public void VibrateTest()
	{
	}

	/// <summary>
	/// Farming disabled forces precision mode off. With farmToggle off, precision mode lasts only
	/// while the button is held; with it on, a press enters and a second precision press or Cancel
	/// leaves.
	/// </summary>
	public void DeterminePrecisionMode()
	{
		if (ServiceSingleton<GameManager>.I().specialFeature_disableFarming) { ExitPrecisionMode(); return; }
		if (!MetaManager.I().UserPrefs().farmToggle)
		{
			if (CanPrecisionMode() && PercisionBtnHeld(cached_Controller))
			{
				EnterPrecisionMode();
			}
			else
			{
				ExitPrecisionMode();
			}
		}
		else
		{
			bool percisionBtn = PercisionBtn(cached_Controller);
			bool cancelBtn = CancelBtn(cached_Controller);
			if (CanPrecisionMode() && !inPrecisionMode)
			{
				if (percisionBtn)
				{
					EnterPrecisionMode();
					return;
				}
			}
			// The early returns make each call change the mode at most once; entering and leaving
			// on one press cannot happen.
			if (inPrecisionMode && percisionBtn || inPrecisionMode && cancelBtn)
			{
				ExitPrecisionMode();
				return;
			}
		}
	}

	public float HorizontalAxis(Rewired.Player controller)
	{
		return controller.GetAxis("Horizontal Movement");
	}
	public float HorizontalAxisRaw(Rewired.Player controller)
	{
		return controller.GetAxisRaw("Horizontal Movement");
	}
	public float VerticalAxis(Rewired.Player controller)
	{
		return controller.GetAxis("Vertical Movement");
	}
	public float VerticalAxisRaw(Rewired.Player controller)
	{
		return controller.GetAxisRaw("Vertical Movement");
	}

	public bool SprintBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("Sprint");
	}

	/// <summary>
	/// Alias of the Hotbar Item down
	/// Not to be confused with the Hotbar down
	/// </summary>
	public bool HotItemDown(Rewired.Player controller)
	{
		// Edge detection for an axis used as a button: true only on the frame the raw axis first
		// reaches exactly -1. Partial deflection never counts.
		return (controller.GetAxisRaw("Navigate Hotbar") == -1f) && !(controller.GetAxisRawPrev("Navigate Hotbar") == -1f);
	}

	public bool HotItemDown_Held(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("Navigate Hotbar") == -1f);
	}
	public bool HotItemUp_Held(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("Navigate Hotbar") == 1f);
	}
	public bool HotItemUp(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("Navigate Hotbar") == 1f) && !(controller.GetAxisRawPrev("Navigate Hotbar") == 1f);
	}

	public bool ContextBtn1(Rewired.Player controller)
	{
		return controller.GetButtonDown("Context1");
	}
	public bool ContextBtn2(Rewired.Player controller)
	{
		return controller.GetButtonDown("Context2");

	}
	public bool ContextBtn3(Rewired.Player controller)
	{
		return controller.GetButtonDown("Context3");
	}

	/// <summary>
	/// True once when all three context buttons are held together; releasing any of them re-arms
	/// the latch.
	/// </summary>
	public bool AllContextButtonsDown(Rewired.Player controller)
	{
		if (controller.GetButton("Context1") && controller.GetButton("Context2") && controller.GetButton("Context3"))
		{
			if (!allContextWereDown)
			{
				allContextWereDown = true;
				return true;
			}
		}
		else
		{
			allContextWereDown = false;
		}
		return false;
	}

	public bool GrumboireBtn(Rewired.Player controller)
	{
		if (!SystemToggle.Get().grumboire) { return false; }

		// Also true on the frame Click_Grumboire was called, so on-screen buttons share the same
		// path as the bound action. Always false when the grumboire system toggle is off.
		return controller.GetButtonDown("Grumboire") || (grumboire_clickedNow == Time.frameCount);
	}
	public bool PercisionBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("Percision");
	}
	public bool PercisionBtnHeld(Rewired.Player controller)
	{
		return controller.GetButton("Percision");
	}
	public bool DecorateBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("Decorate");
	}
	public bool OpenQuestBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("Open Quest") || (openQuestClickedNow == Time.frameCount);
	}
	public bool QuestToggleBtn(Rewired.Player controller)
	{ 
		if(toggleQuest_clickedNow == Time.frameCount) { return true; }

		if (controller.GetButtonDown("QuestToggle")) { return true; }
		return false;
	}

	public bool PauseBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("Pause");
	}
	public float UIHorizontalAxis(Rewired.Player controller)
	{
		return controller.GetAxis("UI Horizontal");
	}
	/// <summary>
	/// Turns the raw axis into a direction (-1, 0 or 1) and reports it only when it differs from
	/// last frame's direction. For example, 0 then 0.6 returns 1, then 0.8 returns 0, and a direct
	/// flip from -0.5 to 0.5 returns 1.
	/// </summary>
	public float UIHorizontalBtn(Rewired.Player controller)
	{
		float direction = controller.GetAxisRaw("UI Horizontal");
		direction = direction > 0 ? 1 : direction < 0 ? -1 : 0;
		float prevDirection = controller.GetAxisRawPrev("UI Horizontal");
		prevDirection = prevDirection > 0 ? 1 : prevDirection < 0 ? -1 : 0;
		if (direction == 0 || prevDirection == direction)
		{
			return 0f;
		}
		return direction;
	}
	public float UIVerticalAxis(Rewired.Player controller)
	{
		return controller.GetAxis("UI Vertical");
	}

	public bool MenuActionBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("MenuAction");
	}

	public bool SplitStackBtn()
	{
		return Controller().GetButtonDown("SplitStack");
	}

	public bool SplitStackBtnHeld()
	{
		return Controller().GetButton("SplitStack");
	}
	public bool TabLeftBtn(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("NavigateTab") == -1f) && !(controller.GetAxisRawPrev("NavigateTab") == -1f);
	}
	public bool TabRightBtn(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("NavigateTab") == 1f) && !(controller.GetAxisRawPrev("NavigateTab") == 1f);
	}
	public bool SubtabLeftBtn(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("NavigateSubtab") == -1f) && !(controller.GetAxisRawPrev("NavigateSubtab") == -1f);

	}
	public bool SubtabRightBtn(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("NavigateSubtab") == 1f) && !(controller.GetAxisRawPrev("NavigateSubtab") == 1f);
	}

	/// <summary>
	/// With discardIfTriggerHeld, a Select press is ignored when Sprint was also pressed this same
	/// frame.
	/// </summary>
	public bool ConfirmButton(Rewired.Player controller, bool discardIfTriggerHeld = false)
	{
		if (discardIfTriggerHeld)
		{
			if (SprintBtn(controller)) { return false; }
		}

		return controller.GetButtonDown("Select");
	}
	/// <summary>
	/// The left mouse button counts regardless of the current scheme.
	/// </summary>
	public bool ClickOrConfirm(Rewired.Player controller)
	{
		return ConfirmButton(controller) || Input.GetMouseButtonDown(0);
	}
	public bool ConfirmBtnHold(Rewired.Player controller)
	{
		return controller.GetButton("Select");
	}
	public bool ConfirmBtnDown(Rewired.Player controller)
	{
		return controller.GetButtonDown("Select");
	}
	public bool ConfirmBtnUp(Rewired.Player controller)
	{
		return controller.GetButtonUp("Select");
	}
	public bool CancelBtn(Rewired.Player controller)
	{
		// Also true on the frame Click_CancelBtn was called.
		return controller.GetButtonDown("Cancel") || (cancelClickedNow == Time.frameCount);
	}

	public float ScrollAxis(Rewired.Player controller)
	{
		return controller.GetAxis("Scroll");
	}

	public bool EndTurnBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("EndTurn");
	}
	public bool FleeBattleBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("FleeBattle");
	}
	public bool Arcade1Btn(Rewired.Player controller)
	{
		return controller.GetButtonDown("ArcadeButton1");
	}
	public bool Arcade1BtnHeld(Rewired.Player controller)
	{
		return controller.GetButton("ArcadeButton1");
	}
	public bool Arcade2Btn(Rewired.Player controller)
	{
		return controller.GetButtonDown("ArcadeButton2");
	}
	public bool Arcade3Btn(Rewired.Player controller)
	{
		return controller.GetButtonDown("ArcadeButton3");
	}
	public bool Arcade4Btn(Rewired.Player controller)
	{
		return controller.GetButtonDown("ArcadeButton4");
	}


	public bool DebugMenuBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("EditMode");
	}

	public float FreeCamPitch(Rewired.Player controller)
	{
		return controller.GetAxis("FreeCam Pitch");
	}
	public float FreeCamOrientation(Rewired.Player controller)
	{
		return controller.GetAxis("FreeCam Orientation");
	}
	public float FreeCamPan(Rewired.Player controller)
	{
		return controller.GetAxis("Freecam Pan");
	}
	public float FreeCamRoll(Rewired.Player controller)
	{
		return controller.GetAxis("Freecam Roll");
	}
	public bool FreecamSpeedUp(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("Freecam Speed") == 1f) && !(controller.GetAxisRawPrev("Freecam Speed") == 1f);
	}
	public bool FreecamSpeedDown(Rewired.Player controller)
	{
		return (controller.GetAxisRaw("Freecam Speed") == -1f) && !(controller.GetAxisRawPrev("Freecam Speed") == -1f);
	}
	public float FreeCamZoomAxis(Rewired.Player controller)
	{
		return controller.GetAxisRaw("Freecam Zoom");
	}
	public bool FreeCamFreeze(Rewired.Player controller)
	{
		return controller.GetButtonDown("Freecam Freeze");
	}
	public bool FreeCamChangeMode(Rewired.Player controller)
	{
		return controller.GetButtonDown("Freecam Change Mode");
	}
	public bool FreeCamFollow(Rewired.Player controller)
	{
		return controller.GetButtonDown("Freecam Follow");
	}
	public bool LaunchAltFreecam(Rewired.Player controller)
	{
		return controller.GetButtonDown("LaunchAlternateFreeCam");
	}
	public bool ResetAltFreecam(Rewired.Player controller)
	{
		return controller.GetButtonDown("EndAlternateFreeCam");
	}

	public bool DigitalBackspaceBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("DigitalBackspace");
	}
	public bool DigitalSpaceBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("DigitalSpace");
	}
	public bool DigitalShiftBtn(Rewired.Player controller)
	{
		return controller.GetButtonDown("DigitalShift");
	}

	/// <summary>
	/// Frame numbers of the last on-screen button clicks; a stored value matches Time.frameCount
	/// only during the frame of the click.
	/// </summary>
	int cancelClickedNow = 0;
	int openQuestClickedNow = 0;
	int toggleQuest_clickedNow = 0;
	int grumboire_clickedNow = 0;
	public void Click_CancelBtn()
	{
		cancelClickedNow = Time.frameCount;
	}
	public void Click_OpenQuestUI()
	{
		openQuestClickedNow = Time.frameCount;
	}
	public void Click_ToggleQuestHUD()
	{
		toggleQuest_clickedNow = Time.frameCount;
	}
	public void Click_Grumboire()
	{
		grumboire_clickedNow = Time.frameCount;
	}

	/// <summary>
	/// True when the last active device is a joystick other than the configured controller id.
	/// </summary>
	bool IsWrongController()
	{
		var player = Controller();
		Controller latestController = player.controllers.GetLastActiveController();
		if (latestController.type == ControllerType.Joystick)
		{
			if (latestController != player.controllers.GetController(ControllerType.Joystick, MetaManager.I().GetControllerId()))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// When other controllers are ignored, every joystick is disabled and then only the configured
	/// id is re-enabled, so stray pads produce no input; otherwise all are enabled. With no
	/// joysticks on a platform that supports other devices the scheme falls back to keyboard and
	/// mouse.
	/// </summary>
	public void UpdateAvailableControllers()
	{
		var player = Controller();
		int controllerIdToUse = MetaManager.I().GetControllerId();
		if (MetaManager.I().IgnoringOtherControllers())
		{
			foreach (Joystick item in player.controllers.Joysticks)
			{
				item.enabled = false;
			}

			if (ReInput.controllers.Joysticks.Count > 0)
			{
				player.controllers.GetController(ControllerType.Joystick, controllerIdToUse).enabled = true;
				MetaManager.I().RefreshRemappedIcons();
			}
		}
		else
		{
			foreach (Joystick item in player.controllers.Joysticks)
			{
				item.enabled = true;
			}
		}

		if (ReInput.controllers.joystickCount == 0 && ServiceLocator.GetService<ServiceManager>().SupportsNonJoystickControllers())
		{
			MetaManager.I().SetControlSchemeTo(DeveloperSettings.ControlScheme.keyboardAndMouse);
		}
		
	}
	/// <summary>
	/// Same exclusive enabling as UpdateAvailableControllers, but for an explicit joystick id and
	/// without touching the scheme.
	/// </summary>
	public void ManualUpdateAvailableControllers(int indexOverride)
	{
		var player = Controller();
		foreach (Joystick item in player.controllers.Joysticks)
		{
			item.enabled = false;
		}

		if (ReInput.controllers.Joysticks.Count > 0)
		{
			player.controllers.GetController(ControllerType.Joystick, indexOverride).enabled = true;
		}
	}

	/// <summary>
	/// Never during free camera; otherwise it requires the scene data to allow precision now and
	/// the game to be in its normal state.
	/// </summary>
	public bool CanPrecisionMode()
	{
		if (NewFreeCam.freeCamRunning) { return false; }

		return (SceneDataLibrary.Get().PrecisionNow() && ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.normal);
	}
	/// <summary>
	/// Applies during furniture placement with an item selected, or in precision mode. Context3
	/// steps the placement rotation index through 0 to 3: from 3, ++ gives 4 and % 4 wraps it to 0.
	/// </summary>
	void PlaceableItemRotate(Rewired.Player controller)
	{
		bool placingFurniture = ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.furniturePlacement;
		if (!placingFurniture && !inPrecisionMode)
		{
			return;
		}
		if (placingFurniture && PlaceItemHelper.I() != null && !PlaceItemHelper.I().ItemIsSelected())
		{
			return;
		}

		if (ContextBtn3(controller))
		{
			WorldItemManager.I().nextPlacedItemRotation++;
			WorldItemManager.I().nextPlacedItemRotation %= 4;
			PlaceItemHelper.ItemRotated();
			ServiceSingleton<AudioManager>.I().Play2D(AudioLibrary.Get().woosh);
		}
	}

	/// <summary>
	/// Consoles never use the mouse; elsewhere only the keyboard-and-mouse scheme does.
	/// </summary>
	public bool UsingMouse()
	{
		if (BuildProperties.console) { return false; }
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			return true;
		}
		return false;
	}
	public bool UsingKeyboard()
	{
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.justKeyboard || MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rounds x and z to whole units and keeps height; e.g. (2.4, 1.3, -0.6) becomes (2, 1.3, -1).
	/// </summary>
	Vector3 SnappedVector3(Vector3 original)
	{
		return new Vector3(Mathf.Round(original.x), original.y, Mathf.Round(original.z));
	}

	/// <summary>
	/// Snaps yaw to the nearest multiple of 90; e.g. 134 degrees gives 134/90 ≈ 1.49, rounded to 1,
	/// so 90, while 136 gives 180.
	/// </summary>
	Quaternion SnapQuat(Quaternion orig)
	{
		Vector3 angles = orig.eulerAngles;
		angles.y = Mathf.Round(angles.y / 90f) * 90f;
		return Quaternion.Euler(angles);
	}

	void InventoryKeyCodes()
	{
		for (int i = 0; i < keycodes.Length; i++)
		{
			if (Input.GetKeyDown(keycodes[i]))
			{
				InventoryManager.I().SelectHotbarItem(i);
			}
		}
	}

	/// <summary>
	/// wasLookingAt is saved before the early return, so it always holds the previous frame's
	/// target. Precision mode searches a 0.1 radius around the farming cursor with no facing test;
	/// otherwise a 3 unit radius around the player, filtered by facing.
	/// </summary>
	void GetLookAt()
	{
		wasLookingAt = lookingAt;
		if (!Player.HasInstance || BattleHandler.currentlyInBattle) { return; }
		if (inPrecisionMode)
		{
			var cursor = FarmingCursor.I().cursor;
			lookingAt = ClosestInteractable(cursor, 0.100f, false, null);
			if (lookingAt != null)
			{
				HelperMonkey.DrawSphere(lookingAt.transform.position, Color.red, 0.1f, 0.25f);
			}
		}
		else
		{
			lookingAt = ClosestInteractable(Player.instance.transform.position, 3f, true, Player.instance.transform);
		}
	}
	public bool LookingAtInteractable(Interactable i)
	{
		if (lookingAt == i)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Hands the current look target, possibly null, and the selected hotbar item to the player;
	/// btnPressMode is 0, 1 or 2 for Context1 to Context3.
	/// </summary>
	void SubmitButtonBehaviour(int btnPressMode)
	{
		Player.instance.SetInteractionTarget(lookingAt, InventoryManager.I().SelectedHotbarItem(), btnPressMode);
	}
	void SubmitButtonBehaviour2(int btnPressMode)
	{
	}
	const float COS_SIXTY_SQUARED = 0.25f;
	/// <summary>
	/// Dot product on the XZ plane between forward and the offset as passed (not normalized),
	/// accepted at -0.2 or more. For example, forward (0,0,1) with offset (1,0,-0.1) gives -0.1 and
	/// passes, while (0,0,-1) gives -1 and fails.
	/// </summary>
	bool IsWithinSixtyDegrees(Vector3 forward, Vector3 dirProjectedXZ)
	{
		float dot = forward.x * dirProjectedXZ.x + forward.z * dirProjectedXZ.z;
		return dot >= -0.2f;
	}
	public const bool nonStrictAngleCheck = true;
	Interactable ClosestInteractable_OLD(Vector3 to, float maxDistance = 3f, bool excludeNonDirectionalMatches = false, Transform srcDirection = null)
	{
		float closeness = 99999f;
		int chosenElement = -1;
		if (interactablesInCurrentScene == null)
		{
			return null;
		}
		for (int i = 0; i < interactablesInCurrentScene.Count; i++)
		{
			if (interactablesInCurrentScene[i] == null) { continue; }

			if (interactablesInCurrentScene[i].disabled) { continue; }
			if (!interactablesInCurrentScene[i].gameObject.activeInHierarchy) { continue; }
			if (!interactablesInCurrentScene[i].CanBeInteractedWith()) { continue; }

			bool isDirectionallyValid = true;
			if (excludeNonDirectionalMatches)
			{
				Vector3 directionToTarget = (interactablesInCurrentScene[i].transform.position - to);
				directionToTarget.y = 0;
				directionToTarget = directionToTarget.normalized;
				if (Vector3.Distance(directionToTarget, srcDirection.forward) > 1f)
				{
					isDirectionallyValid = false;
				}
			}
			float distance = interactablesInCurrentScene[i].GetProximityToPosition(to);
			if ((distance < closeness && distance < maxDistance) && isDirectionallyValid)
			{
				chosenElement = i;
				closeness = distance;
			}
		}
		if (chosenElement == -1) { return null; }

		return interactablesInCurrentScene[chosenElement];
	}

	Vector2 pBufferPos = Vector2.zero;
	/// <summary>
	/// Reused list and fields avoid allocating a new collection on every per-frame query.
	/// </summary>
	List<Interactable> closeInteractables = new List<Interactable>();
	Interactable closestInteractable;
	/// <summary>
	/// Candidates come from the quad tree around the XZ position plus all dynamic interactables.
	/// Each must be non-null, enabled, active and interactable, then within maxDistance and, when
	/// filtering by a facing transform, in front of it. Strict less-than keeps the first of equal
	/// distances.
	/// </summary>
	Interactable ClosestInteractable(Vector3 to, float maxDistance = 3f, bool excludeNonDirectionalMatches = false, Transform srcDirection = null)
	{
		pBufferPos.x = to.x;
		// The quad tree is 2D, so the world z coordinate goes into the vector's y.
		pBufferPos.y = to.z;
		bool tryingToLookInSpecificDirection = (srcDirection != null);
		Vector3 encapsulatedForward = Vector3.zero;
		if (tryingToLookInSpecificDirection)
		{
			encapsulatedForward = srcDirection.forward;
		}

		closeInteractables.Clear();
		Interactable.interactablesQuadTree.Query(pBufferPos, maxDistance, closeInteractables);
		// Dynamic interactables are added regardless of range; the maxDistance check below still
		// filters them.
		closeInteractables.AddRange(Interactable.dynamicInteractables);
		if (closeInteractables.Count == 0)
		{
			return null;
		}

		float closeness = 99999f;
		closestInteractable = null;
		for (int i = 0; i < closeInteractables.Count; i++)
		{
			if (closeInteractables[i] == null) { continue; }

			if (closeInteractables[i].disabled) { continue; }
			if (!closeInteractables[i].gameObject.activeInHierarchy) { continue; }
			if (!closeInteractables[i].CanBeInteractedWith()) { continue; }

			bool isDirectionallyValid = true;
			if (excludeNonDirectionalMatches && tryingToLookInSpecificDirection)
			{
				Vector3 directionToTarget = (closeInteractables[i].transform.position - to);
				directionToTarget.y = 0;
				if (!IsWithinSixtyDegrees(encapsulatedForward, directionToTarget))
				{
					isDirectionallyValid = false;
				}
			}
			float distance = closeInteractables[i].GetProximityToPosition(to);
			if (isDirectionallyValid && distance < closeness && distance < maxDistance)
			{
				closestInteractable = closeInteractables[i];
				closeness = distance;
			}
		}
		return closestInteractable;
	}

	/// <summary>
	/// Relies on hit from CastRay_MainCam this frame. A collider carrying an Interactable becomes
	/// the interaction target; anything else clears the interaction and paths the player to the hit
	/// point.
	/// </summary>
	void ClickBehaviour(int clickType)
	{
		if (!hittingSomething) { return; }
		if (!Player.HasInstance) { return; }
		Interactable target;
		if (hit.collider.gameObject.TryGetComponent<Interactable>(out target))
		{
			Player.instance.SetInteractionTarget(target, InventoryManager.I().SelectedHotbarItem(), clickType);
		}
		else
		{
			Player.instance.NullInteraction();
			Player.instance.SetPathTarget(hit.point, false, 0);
		}
	}

	void DisablePlayerController()
	{
		if (playerControlsEscaped) { return; }

		playerControlsEscaped = true;
	}

	void EnablePlayerController()
	{
		playerControlsEscaped = false;
	}

	public bool LeftClick()
	{
		if (!UsingMouse())
		{
			return false;
		}
		if (Input.GetMouseButton(0))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Left click with LeftAlt held is not a left click; RightClickDown reports it as a right click
	/// instead.
	/// </summary>
	public bool LeftClickDown()
	{
		if (!UsingMouse())
		{
			return false;
		}
		if (Input.GetKey(KeyCode.LeftAlt))
		{
			return false;
		}
		if (Input.GetMouseButtonDown(0))
		{
			return true;
		}
		return false;
	}
	public bool RightClickDown()
	{
		if (!UsingMouse())
		{
			return false;
		}
		if (Input.GetMouseButtonDown(1))
		{
			return true;
		}
		if (Input.GetMouseButtonDown(0) && Input.GetKey(KeyCode.LeftAlt))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only true in the mouse scheme with a current world hit on exactly this object's collider.
	/// </summary>
	public bool IsCursorHittingThis(GameObject ths)
	{
		if (!UsingMouse()) { return false; }
		if (!hittingSomething) { return false; }
		if (hit.collider == null) { return false; }
		if (hit.collider.gameObject == ths) { return true; }
		return false;
	}
	/// <summary>
	/// Raycasts 1000 units from the mouse through the main camera using raycastMask. The ray stays
	/// active in battle even while player controls are escaped.
	/// </summary>
	void CastRay_MainCam()
	{
		
		if (!UsingMouse())
		{
			hittingSomething = false;
			return;
		}
		if (playerControlsEscaped && !BattleHandler.currentlyInBattle)
		{
			hittingSomething = false;
			return;
		}
		
		if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 1000, raycastMask))
		{
			hittingSomething = true;
			return;
		}
		hittingSomething = false;
		
	}

	Camera uiCam;
	/// <summary>
	/// The UI camera is fetched lazily; if it still cannot be found, ui_hittingSomething keeps its
	/// previous value.
	/// </summary>
	void CastRay_UICam()
	{
		if (uiCam == null)
		{
			uiCam = UIManager.I().UICam();
		}
		if (uiCam == null)
		{
			return;
		}
		if (!UsingMouse())
		{
			ui_hittingSomething = false;
			return;
		}
		if (Physics.Raycast(uiCam.ScreenPointToRay(Input.mousePosition), out uiHit, 1000, UILibrary.Get().uiLayer))
		{
			ui_hittingSomething = true;
			return;
		}
		ui_hittingSomething = false;
	}
	bool ui_hittingSomething = false;

	/// <summary>
	/// Switch builds (or the debug flag) and Xbox builds use fixed tables that ignore remapping.
	/// Elsewhere the glyph comes from the keyboard in keyboard-and-mouse scheme, or from the
	/// configured joystick or indexOverride. A null device or unknown action yields the error
	/// sprite.
	/// </summary>
	public Sprite GetIconForAction(string actionName, AxisRange axisRange, bool useMouseVersion, int indexOverride = -1)
	{
		Controller controllerForGlyph = null;
		DeveloperSettings.BuildType targetPlatform = DeveloperSettings.Get().buildType;
		if (targetPlatform == DeveloperSettings.BuildType.Switch || UI_DebugBox.quickForceNinUI)
		{
			return GetIconForAction_BypassRemapping_Switch(actionName, axisRange);
		}
		else if (targetPlatform == DeveloperSettings.BuildType.xboxOne || targetPlatform == DeveloperSettings.BuildType.xboxSeries)
		{
			return GetIconForAction_BypassRemapping_Xbox(actionName, axisRange);
		}

		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			controllerForGlyph = ReInput.controllers.GetController(Controller().controllers.Keyboard.identifier);
		}
		else
		{
			if (indexOverride == -1)
			{
				controllerForGlyph = Controller().controllers.GetController(ControllerType.Joystick, MetaManager.I().GetControllerId());
			}
			else
			{
				controllerForGlyph = Controller().controllers.GetController(ControllerType.Joystick, indexOverride);
			}
		}
		if (controllerForGlyph == null) { return InputSpritesLibrary.GetErrorSprite(); }
		if (!string.IsNullOrEmpty(actionName))
		{
			var action = ReInput.mapping.GetAction(actionName);
			if (action != null)
			{
				// With useMouseVersion on a keyboard, Select and MenuAction are drawn as mouse
				// clicks rather than keys.
				if (useMouseVersion && controllerForGlyph.type == ControllerType.Keyboard)
				{
					if (action.name == "Select")
					{
						return InputSpritesLibrary.GetClickSprite(true);
					}
					else if (action.name == "MenuAction")
					{
						return InputSpritesLibrary.GetClickSprite(false);
					}
				}

				if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
				{
					Sprite toReturn = InputSpritesLibrary.GetGlyph(controllerForGlyph, action, axisRange);
					if (toReturn == InputSpritesLibrary.Get().missingSprite)
					{
						// When no keyboard glyph exists, a blank key sprite is picked by a Random
						// seeded with the first character of the element name, so a given key
						// always gets the same blank sprite.
						var randomClue = new System.Random((int)InputSpritesLibrary.GetActionGlyphEntry(controllerForGlyph, action, axisRange).elementName[0]);
						return InputSpritesLibrary.Get().emptyKeySprites[randomClue.Next(0, InputSpritesLibrary.Get().emptyKeySprites.Length)];
					}
					else
					{
						return toReturn;
					}
				}
				else
				{
					return InputSpritesLibrary.GetGlyph(controllerForGlyph, action, axisRange);
				}
			}
		}
		return InputSpritesLibrary.GetErrorSprite();
	}

	/// <summary>
	/// Fixed Switch button names per action. For axis actions any range other than Positive maps to
	/// the first (left or down) button, and unlisted actions get the error sprite.
	/// </summary>
	Sprite GetIconForAction_BypassRemapping_Switch(string actionName, AxisRange axisRange)
	{
		string controllerName = "Switch";
		switch (actionName)
		{
			case "EndTurn":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "FleeBattle":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "MenuAction":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "Grumboire":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "Context1":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "Context2":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "Context3":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "ZR");
			case "Cancel":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "Select":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "EditMode":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "ZL");
			case "ToggleQuestMenu":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Right");
			case "DecorateMenu":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "ExpandQuest":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Up");
			case "NavigateHotbar":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "L");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "R");
				}
			case "UIVertical":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Down");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Up");
				}
			case "NavigateSubtab":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "ZL");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "ZR");
				}
			case "NavigateTab":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "L");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "R");
				}
			case "DigitalBackspace":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "DigitalSpace":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "DigitalShift":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "ZL");
			case "ArcadeButton1":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "ArcadeButton2":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "ArcadeButton3":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "ArcadeButton4":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "SplitStack":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
		}
		return InputSpritesLibrary.GetErrorSprite();
	}
	/// <summary>
	/// Same layout as the Switch table but with Xbox button names.
	/// </summary>
	Sprite GetIconForAction_BypassRemapping_Xbox(string actionName, AxisRange axisRange)
	{
		string controllerName = "Xbox 360 Controller";
		switch (actionName)
		{
			case "EndTurn":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "FleeBattle":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "MenuAction":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "Grumboire":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "Context1":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "Context2":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "Context3":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Right Trigger");
			case "Cancel":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "Select":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "EditMode":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Left Trigger");
			case "ToggleQuestMenu":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Right");
			case "DecorateMenu":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "ExpandQuest":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Up");
			case "NavigateHotbar":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Left Shoulder");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Right Shoulder");
				}
			case "UIVertical":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Down");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "D-Pad Up");
				}
			case "NavigateSubtab":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Left Trigger");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Right Trigger");
				}
			case "NavigateTab":
				if (axisRange != AxisRange.Positive)
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Left Shoulder");
				}
				else
				{
					return InputSpritesLibrary.GetSpriteDirect(controllerName, "Right Shoulder");
				}
			case "DigitalBackspace":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "DigitalSpace":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "DigitalShift":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Left Trigger");
			case "ArcadeButton1":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "A");
			case "ArcadeButton2":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "B");
			case "ArcadeButton3":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "X");
			case "ArcadeButton4":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
			case "SplitStack":
				return InputSpritesLibrary.GetSpriteDirect(controllerName, "Y");
		}
		return InputSpritesLibrary.GetErrorSprite();
	}
	/// <summary>
	/// Selects the device the same way as GetIconForAction, without the platform tables. It returns
	/// null instead of an error sprite, including the mouse-click cases where no glyph entry
	/// applies.
	/// </summary>
	public GlyphEntry GetGlyphEntryForAction(string actionName, AxisRange axisRange, bool useMouseVersion, int indexOverride = -1)
	{
		Controller controllerForGlyph = null;
		if (MetaManager.I().ControlScheme() == DeveloperSettings.ControlScheme.keyboardAndMouse)
		{
			controllerForGlyph = ReInput.controllers.GetController(Controller().controllers.Keyboard.identifier);
		}
		else
		{
			if (indexOverride == -1)
			{
				controllerForGlyph = ReInput.controllers.GetController(ControllerType.Joystick, MetaManager.I().ControllerId());
			}
			else
			{
				controllerForGlyph = ReInput.controllers.GetController(ControllerType.Joystick, indexOverride);
			}

		}
		if (controllerForGlyph == null) { return null; }
		if (!string.IsNullOrEmpty(actionName))
		{
			var action = ReInput.mapping.GetAction(actionName);
			if (action != null)
			{
				
				if (useMouseVersion && controllerForGlyph.type == ControllerType.Keyboard)
				{
					if (action.name == "Select" || action.name == "MenuAction")
					{
						return null;
					}
				}

				return InputSpritesLibrary.GetActionGlyphEntry(controllerForGlyph, action, axisRange);
			}
		}
		return null;
	}
	/// <summary>
	/// Convenience for callers that need both the controller instance and the Rewired player in one
	/// call.
	/// </summary>
	public static void GetInputObjects(out InputController input, out Rewired.Player player)
	{
		input = InputController.I();
		player = input.Controller();
	}
	/// <summary>
	/// Only pads exposing a DualShock4 extension support the light; other joysticks return without
	/// effect.
	/// </summary>
	public void SetControllerLightColor(Color colorToSet)
	{
		DualShock4Extension extn = Controller().controllers.GetController(ControllerType.Joystick, MetaManager.I().ControllerId()).GetExtension<DualShock4Extension>();
		if (extn == null) { return; }
		extn.SetLightColor(colorToSet);
	}
	public void SetControllerFlash(float flashOnTime, float flashOffTime, float flashTime)
	{
		DualShock4Extension extn = Controller().controllers.GetController(ControllerType.Joystick, MetaManager.I().ControllerId()).GetExtension<DualShock4Extension>();
		if (extn == null) { return; }
		StartCoroutine(ControllerFlashCoroutine(flashOnTime, flashOffTime, flashTime, extn));
	}
	/// <summary>
	/// Waits in real time, so the flash length is unaffected by Time.timeScale.
	/// </summary>
	public IEnumerator ControllerFlashCoroutine(float flashOnTime, float flashOffTime, float flashTime, DualShock4Extension ds4)
	{
		ds4.SetLightFlash(flashOnTime, flashOffTime);
		yield return new WaitForSecondsRealtime(flashTime);
		ds4.StopLightFlash();
	}

	[HideInInspector]
	public bool afcEnabled = false;
	
	/// <summary>
	/// Toggles the alternate free camera; AltFreeCamUpdate moves it each frame while afcEnabled is
	/// true.
	/// </summary>
	public void ToggleAlternateFreeCam()
	{
		Debug.Log("<color=red>LAUNCH</color>");
		afcEnabled = !afcEnabled;
		if (afcEnabled) { BeginAFC(); }
		if (!afcEnabled) { EndAFC(); }
	}
	void EndAFC()
	{
		dontOverrideCursorVisibility = false;
	}
	/// <summary>
	/// Detaches the main camera from its parent and stops CameraLerp, remembering parent and local
	/// position for RevertAFC. It seeds the flight direction and position from the camera and sets
	/// the static cursor flag so MouseBehaviour_Update keeps the cursor hidden.
	/// </summary>
	void BeginAFC()
	{
		developerSettings.BulkDevTools();
		if (developerSettings.massDevToolsEnabled)
		{
			developerSettings.BulkDevTools();
		}
		CameraLerp.instance.enabled = false;
		var camera = Camera.main;
		camParent = camera.transform.parent;
		camParentPos = camera.transform.localPosition;
		camera.transform.parent = null;
		lookDirection = Camera.main.transform.forward;
		pos = Camera.main.transform.position;
		Cursor.visible = false;
		dontOverrideCursorVisibility = true;
	}
	/// <summary>
	/// Restores the parent and local position saved by BeginAFC and re-enables CameraLerp; it
	/// assumes BeginAFC ran, since camParent starts null.
	/// </summary>
	void RevertAFC()
	{
		if (afcEnabled) { afcEnabled = !afcEnabled; }
		EndAFC();
		CameraLerp.instance.enabled = true;
		var camera = Camera.main;
		camera.transform.parent = camParent;
		camera.transform.localPosition = camParentPos;
	}
	/// <summary>
	/// Passing true hides the cursor in mouse scheme and stops the forced hide in controller
	/// scheme; passing false restores normal visibility handling.
	/// </summary>
	public void OverrideMouseHide(bool visible)
	{
		dontOverrideCursorVisibility = visible;
	}
	Transform camParent = null;
	Vector3 camParentPos = Vector3.zero;
	/// <summary>
	/// Static, so the cursor override is shared by every instance of the class.
	/// </summary>
	static bool dontOverrideCursorVisibility = false;

	//alt free cam
	Vector3 lookDirection;
	Vector3 pos;
	/// <summary>
	/// Zoom changes field of view by 10 per second at full axis. Look input nudges a unit look
	/// direction by altFreeCamSpeed times 0.25 per second and renormalizes it. Move input
	/// accumulates a target position, and rotation and position both ease toward their targets at
	/// altFreeCamLerpFactor per second.
	/// </summary>
	public void AltFreeCamUpdate(Rewired.Player controller)
	{
		if (!afcEnabled) { return; }

		if (controller.GetButtonDown("AlternateFreeCam_toggleUI"))
		{
			UIManager.I().ToggleUI();
			developerSettings.disableInteractableHighlighting = !developerSettings.disableInteractableHighlighting;
		}
		float zoomChange = controller.GetAxis("AlternateFreeCam_zoomAxis");
		var camera = Camera.main;
		var camTransform = camera.transform;
		camera.fieldOfView += (zoomChange * Time.deltaTime * 10f);

		float xRot = controller.GetAxis("AlternateFreeCam_strafeX");
		float yRot = controller.GetAxis("AlternateFreeCam_strafeY");
		lookDirection += camTransform.up * yRot * developerSettings.altFreeCamSpeed * Time.deltaTime * (0.5f*0.5f);
		lookDirection += camTransform.right * xRot * developerSettings.altFreeCamSpeed * Time.deltaTime * (0.5f*0.5f);
		lookDirection.Normalize();

		
		camTransform.rotation = Quaternion.Lerp(camTransform.rotation, Quaternion.LookRotation(lookDirection), Time.deltaTime * developerSettings.altFreeCamLerpFactor);
		pos += camTransform.forward * 2 * controller.GetAxis("AlternateFreeCam_zoomIn_keyboardOnly") * developerSettings.altFreeCamMoveSpeed  * Time.deltaTime;
		pos += camTransform.right * controller.GetAxis("AlternateFreeCam_strafeX_keyboardOnly") * developerSettings.altFreeCamMoveSpeed * Time.deltaTime;
		pos += 1f * camTransform.up * controller.GetAxis("AlternateFreeCam_strafeY_keyboardOnly") * developerSettings.altFreeCamMoveSpeed * Time.deltaTime;

		camTransform.position = Vector3.Lerp(camTransform.position, pos, Time.deltaTime * developerSettings.altFreeCamLerpFactor);
		UIManager ui = ManagerSingleton<UIManager>.I();

		if (controller.GetButtonDown("AlternateFreeCam_next"))
		{
			// Next raises move speed by 0.4 and look speed by 0.05; Previous lowers them by half
			// those amounts, so one of each nets +0.2 and +0.025.
			developerSettings.altFreeCamMoveSpeed += 0.40f;
			developerSettings.altFreeCamSpeed += 0.05f;
			ui.GetPanel<UI_BetterLittleAlert>().Go("inc to " +developerSettings.altFreeCamMoveSpeed.ToString(), 50f, "");
			ui.GetPanel<UI_BetterLittleAlert>().Go("mouse inc to " +developerSettings.altFreeCamSpeed.ToString(), 50f, "");
		}
		if (controller.GetButtonDown("AlternateFreeCam_previous"))
		{
			developerSettings.altFreeCamMoveSpeed -= 0.2f;
			developerSettings.altFreeCamSpeed -= 0.025f;
			ui.GetPanel<UI_BetterLittleAlert>().Go("dec to " + developerSettings.altFreeCamMoveSpeed.ToString(), 50f, "");
			ui.GetPanel<UI_BetterLittleAlert>().Go("mousedec to " + developerSettings.altFreeCamSpeed.ToString(), 50f, "");
		}

	}

	/// <summary>
	/// Outside precision mode the farming cursor is turned off and standard movement runs only when
	/// the player has no pending interaction.
	/// </summary>
	void WASDControls()
	{  
		if (inPrecisionMode) //PrecisionWASD
		{
			FarmingCursor.I();
		}
		else
		{
			FarmingCursor.Off();
			if (Player.HasInstance)
			{
				if (!Player.instance.HasInteraction()){
					StandardWasd();
				}
			}
		}
	}

	public float playerSpeed = 4f;
	public float playerPrecisionSpeed = 7f;
	Vector3 velocity_lerped_keyboardOnly;
	public float timeAtWhichWeCanMove;
	float sceneOrientationForPrecisionDirection;
	
	
	/// <summary>
	/// Exit and Enter are idempotent, so per-frame calls from DeterminePrecisionMode do not
	/// re-trigger the camera and tooltip refresh.
	/// </summary>
	public void ExitPrecisionMode()
	{
		if (!inPrecisionMode) { return; }
		inPrecisionMode = false;
		CameraLerp.instance.DefaultState();
		UI_TooltipHUD.FarmingModeText();

	}
	public void EnterPrecisionMode()
	{
		if (inPrecisionMode) { return; }
		inPrecisionMode = true;
		CameraLerp.instance.DefaultState();
		UI_TooltipHUD.FarmingModeText();
	}

	/// <summary>
	/// Camera-relative movement in normal and furniture placement states. The stick vector is built
	/// from camera right and forward, and anything under magnitude 0.5 stops the player. For
	/// example, horizontal 0.3 and vertical 0.3 with a level camera give about 0.42, which stops.
	/// </summary>
	void StandardWasd()
	{
		var state = ServiceSingleton<GameManager>.I().currentState;
		switch (state)
		{
			case GameManager.GameState.normal:
			case GameManager.GameState.furniturePlacement:
				{
					bool sprint = SprintButtonHeld();
					float vert = Controller().GetAxis("Vertical Movement");
					float hor = Controller().GetAxis("Horizontal Movement");

					Vector3 fwrd = Camera.main.transform.forward * vert;
					Vector3 desiredMoveDirection = Camera.main.transform.right * hor + fwrd;

					float desiredMag = desiredMoveDirection.magnitude;
					if (desiredMag < 0.5f)
					{
						Player.instance.SetVelocity(Vector3.zero, false);
					}
					else
					{
						// Flattening then rescaling keeps the original magnitude while removing
						// the tilt of the camera's forward.
						desiredMoveDirection.y = 0;
						desiredMoveDirection.Normalize();
						desiredMoveDirection *= desiredMag;
						if (Player.HasInstance)
						{
							Vector3 inputModifier = desiredMoveDirection;
							bool dampTheInputModdafukka = false;

							//Keyboard and mouse insert here to to lower speed when changing direction while input is pressed
							if (UsingKeyboard())
							{
								// Keyboard input is smoothed at rate 15 per second. Velocity is
								// not set while the smoothed vector is under 0.7, which slows
								// direction changes with keys still pressed.
								velocity_lerped_keyboardOnly = Vector3.Lerp(velocity_lerped_keyboardOnly, inputModifier, Time.deltaTime * 15f);
								inputModifier = velocity_lerped_keyboardOnly;
								dampTheInputModdafukka = (velocity_lerped_keyboardOnly.magnitude < 0.7f);
							}
							if (!dampTheInputModdafukka)
							{
								Player.instance.SetVelocity(Vector3.ClampMagnitude(inputModifier, 1f), sprint);
							}

							//Rotation
							if (desiredMoveDirection.magnitude > 0.1f)
							{
								Player.instance.transform.rotation = Quaternion.Lerp(Player.instance.transform.rotation,
								Quaternion.LookRotation(inputModifier), Time.deltaTime * 10f);
							}
						}

					}
					break;
				}
		}
	}

	/// <summary>
	/// True within threshold of the nearest whole-unit x/z point; e.g. (2.05, y, 3.02) is about
	/// 0.054 from (2, y, 3), inside 0.07.
	/// </summary>
	bool NearSnappedPosition(float threshold = 0.1f)
	{
		if (Vector3.Distance(Player.instance.transform.position, SnappedVector3(Player.instance.transform.position)) < threshold)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Probably should just make this the final tap behaviour and keep it consistent? But for a fast tap its actually nice because of this
	/// </summary>

	public delegate void WaitDelegate();
	/// <summary>
	/// Runs FinalTapWait_Routine on this MonoBehaviour, so it stops if this object is disabled.
	/// </summary>
	public void FinalTapWait(WaitDelegate del, IRepeatActionHelper rep)
	{
		StartCoroutine(FinalTapWait_Routine(del, rep));
	}
	/// <summary>
	/// Polls each frame until the smoothed tap count reaches tapRequirement minus 0.1 (for a
	/// requirement of 3, until 2.9), then runs del and zeroes both tap counters on rep.
	/// </summary>
	IEnumerator FinalTapWait_Routine(WaitDelegate del, IRepeatActionHelper rep)
	{
		while(rep.timesTapped_lerp < rep.tapRequirement - 0.1f)
		{
			yield return 0;
		}
		del();
		rep.timesTapped = 0;
		rep.timesTapped_lerp = 0f;
		yield break;
	}


	//Precision mode WASD a
	public float angleThreshold3 = 10f;

	/// <summary>
	/// Returns the world cardinal direction of the dominant stick axis when it exceeds 0.7,
	/// ignoring camera orientation; e.g. vertical 0.8 with horizontal -0.3 gives forward. Equal
	/// axes or weak input return zero.
	/// </summary>
	Vector3 PrecisionWasdC_FlattenedCameraDirection()
	{
		float upDown = Controller().GetAxis("Vertical Movement");
		float leftRight = Controller().GetAxis("Horizontal Movement");
		if (Mathf.Abs(upDown) > Mathf.Abs(leftRight) && Mathf.Abs(upDown) > 0.7f)
		{
			if (upDown > 0f)
			{
				return Vector3.forward;
			}
			else
			{
				return Vector3.back;
			}
		}
		else if (Mathf.Abs(leftRight) > Mathf.Abs(upDown) && Mathf.Abs(leftRight) > 0.7f)
		{
			if (leftRight > 0f)
			{
				return Vector3.right;
			}
			else
			{
				return Vector3.left;
			}
		}
		return Vector3.zero;
	}
	/// <summary>
	/// Snaps the player's facing to the cardinal of its larger horizontal component; equal x and z
	/// fall to the x branch.
	/// </summary>
	Vector3 PrecisionWasdC_SnappedPlayerDirection()
	{
		Vector3 playerDirection = Player.instance.transform.forward;

		if (Mathf.Abs(playerDirection.z) > Mathf.Abs(playerDirection.x))
		{
			if (playerDirection.z > 0f)
			{
				return Vector3.forward;
			}
			else
			{
				return Vector3.back;
			}
		}
		else
		{
			if (playerDirection.x > 0f)
			{
				return Vector3.right;
			}
			else
			{
				return Vector3.left;
			}
		}
	}

	/// <summary>
	/// Off grid, the player is steered toward the grid point one step along idealDirection with
	/// speed eight times the offset, capped at 1. For example, from (2.3,0,5) moving forward the
	/// target is (2,0,6), the offset (-0.3,0,1) times 8 clamps to length 1. On grid, the nav agent
	/// is stopped.
	/// </summary>
	public void KeepMovingIfNotSnapped(Vector3 idealDirection)
	{
		if (!NearSnappedPosition(threshold: 0.07f))
		{
			Vector3 target = Player.instance.transform.position + idealDirection;
			target = SnappedVector3(target);
			Vector3 auroraDir = (target - Player.instance.transform.position);
			Player.instance.SetVelocity(Vector3.ClampMagnitude(auroraDir * 8f, 1f), false);
		}
		else
		{
			Player.instance.navMeshAgent.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Held state, unlike SprintBtn, which only reports the press frame.
	/// </summary>
	bool SprintButtonHeld()
	{
		return Controller().GetButton("Sprint");
	}

	Vector3 lastDirectionThatWasntZero = Vector3.one;
	public float rotSpeed2 = 10f;
	public float speedThresholdForSnap = 5f;

}
