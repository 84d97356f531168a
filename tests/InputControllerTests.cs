/*
 * Drives the input controller with scripted buttons, axes, keys, mouse moves and added joysticks.
 * It checks button edges, movement relative to the camera, use of what the player faces, hotkeys,
 * precision mode, cursor hiding, pad detection, glyph lookup and the tap meter. Thing counts how
 * often it is used, and Taps is a bare counter for the meter.
 */
using Rewired;
using Rewired.ControllerExtensions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using CS = DeveloperSettings.ControlScheme;

public class InputControllerTests : WorldAndArcadeTest
{
	/// <summary>
	/// Counts its uses by hooking its counter to the action's completion, and only when the press
	/// is button 0.
	/// </summary>
	class Thing : MonoBehaviour, IInteractable
	{
		public int used;
		public void DetermineAction(PlayerInteraction i) { if (i.btnPress == 0) i.completeAction += _ => used++; }
		public bool CanBeInteractedWith() => true;
		public string[] FetchHeaders() => new string[0];
	}

	class Taps : IRepeatActionHelper
	{
		public int timesTapped { get; set; }
		public int tapRequirement { get; set; }
		public float lastTap { get; set; }
		public float timesTapped_lerp { get; set; }
	}

	static InputController IC => InputController.I();

	[Fact]
	public void Queries_ReadButtonsAndEdges_AndOnScreenClicks()
	{
		// Down, hold and tab-left all read true in the frame the inputs are set; in the release
		// frame, up reads true and the others clear.
		P.SetButton("Select", true);
		P.SetAxis("NavigateTab", -1f);
		Frames(1);
		Assert.True(IC.ConfirmBtnDown(P) && IC.ConfirmBtnHold(P) && IC.TabLeftBtn(P) && !IC.TabRightBtn(P));
		P.SetButton("Select", false);
		Frames(1);
		Assert.True(IC.ConfirmBtnUp(P) && !IC.ConfirmBtnDown(P) && !IC.TabLeftBtn(P));
		// An on-screen cancel click reads as a cancel press for one frame only.
		IC.Click_CancelBtn();
		Assert.True(IC.CancelBtn(P));
		Frames(1);
		Assert.False(IC.CancelBtn(P));
	}

	[Fact]
	public void Stick_MovesThePlayerCameraRelative_OnlyInPlay()
	{
		Player player = World();
		P.SetAxis("Vertical Movement", 1f);
		// For the first two short frames the player has not moved yet.
		Frames(2, 0.02f);
		Near(Vector3.zero, player.transform.position);
		Frames(10);
		Assert.True(player.transform.position.z > 3f);
		// The camera lerp is turned off so the set yaw stays; with the camera turned 90 degrees,
		// forward on the stick moves the player along +x.
		CameraLerp.instance.enabled = false;
		Camera.main.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Vector3 from = player.transform.position;
		Frames(5);
		Assert.True(player.transform.position.x - from.x > 1.5f);
		// In dialogue the stick no longer moves the player.
		GM.currentState = GameManager.GameState.dialogue;
		Frames(1);
		from = player.transform.position;
		Frames(5);
		Near(from, player.transform.position);
	}

	[Fact]
	public void Context1_UsesTheNearestThingAhead_UnlessAControlIsSelected()
	{
		World();
		var ahead = new GameObject("ahead", typeof(Thing)).AddComponent<Interactable>();
		var behind = new GameObject("behind", typeof(Thing)).AddComponent<Interactable>();
		ahead.transform.position = Vector3.forward * 2f;
		behind.transform.position = Vector3.back;
		Frames(2);
		// The object 2 units ahead is the one looked at and highlighted, not the one behind.
		Assert.True(IC.lookingAt == ahead && ahead.highlighted && !behind.highlighted);
		Press("Context2");
		Press("Context1");
		Frames(5);
		// With a control selected in the event system, Context1 does not use the object, so the
		// counts stay at one and zero.
		EventSystem.current.SetSelectedGameObject(behind.gameObject);
		Press("Context1");
		Frames(5);
		Assert.Equal(new[] { 1, 0 }, new[] { ahead.GetComponent<Thing>().used, behind.GetComponent<Thing>().used });
		IC.SceneBeginLoad();
		Frames(1);
		Assert.Null(IC.lookingAt);
	}

	[Fact]
	public void Hotkeys_PickSlots_TurnAPlaceable_Pause()
	{
		World();
		var heard = Heard();
		// Number keys pick zero-based slots: 3 selects slot 2, and 0 selects slot 9.
		Input.SetKey(KeyCode.Alpha3, true);
		Frames(1);
		Assert.Equal(2, InventoryManager.I().selectedItem);
		Input.SetKey(KeyCode.Alpha0, true);
		Frames(1);
		Assert.Equal(9, InventoryManager.I().selectedItem);
		GM.currentState = GameManager.GameState.furniturePlacement;
		PlaceItemHelper.I().mode = PlaceItemHelper.EditMode.place;
		WorldItemManager.I().nextPlacedItemRotation = 3;
		// Context3 turns the placeable from rotation 3 round to 0 and plays the woosh sound.
		Press("Context3");
		Assert.True(WorldItemManager.I().nextPlacedItemRotation == 0 && heard.Contains("woosh"));
		GM.GoToNormalState();
		Press("Pause");
		Assert.NotNull(Opened<UI_PauseMenu>());
	}

	[Fact]
	public void Precision_TogglesOrIsHeldInAFarm_PauseOrCancelLeave()
	{
		World();
		// Outside a farm, precision mode does not toggle.
		Press("Percision");
		Assert.False(IC.inPrecisionMode);
		GM.currentScene = SceneTag.playerFarm;
		Press("Percision");
		Assert.True(IC.inPrecisionMode);
		Press("Pause");
		Assert.False(IC.inPrecisionMode || UIManager.I().modalOpen);
		Press("Percision");
		Press("Cancel");
		Assert.False(IC.inPrecisionMode);
		// With the farm toggle off, precision is held: it is on while the button is down and off
		// on release.
		MetaManager.I().SetFarmToggleTo(false);
		P.SetButton("Percision", true);
		Frames(2);
		Assert.True(IC.inPrecisionMode);
		P.SetButton("Percision", false);
		Frames(1);
		Assert.False(IC.inPrecisionMode);
	}

	[Fact]
	public void Cursor_HidesAfterFiveIdleSeconds()
	{
		World();
		Input.SetMousePosition(Vector3.one);
		// The cursor is still shown after 49 idle frames and is hidden by frame 52.
		Frames(49);
		Assert.True(Cursor.visible);
		Frames(3);
		Assert.False(Cursor.visible);
		Input.SetMousePosition(Vector3.zero);
		Frames(1);
		Assert.True(Cursor.visible);
	}

	[Fact]
	public void APadUsedThreeSeconds_SwitchesAndAsks_StopAskingReverts()
	{
		World();
		P.SetButton("ArcadeButton1", true, ReInput.controllers.AddJoystick("pad"));
		// There is no question after 25 frames of pad use; it appears by frame 35, with the scheme
		// already switched.
		Frames(25);
		Assert.Null(Opened<UI_ConfirmationDialog>());
		Frames(10);
		Assert.True(Opened<UI_ConfirmationDialog>().text.text == UI_Settings.gamepadAlert.ToString() && MetaManager.I().ControlScheme() == CS.controller);
		// Choosing not to be asked again reverts to keyboard and mouse, and the question does not
		// come back.
		Click("UIManager/UI/UI_ConfirmationDialog/box/dontAsk");
		Assert.Equal(CS.keyboardAndMouse, MetaManager.I().ControlScheme());
		Frames(60);
		Assert.Null(Opened<UI_ConfirmationDialog>());
	}

	[Fact]
	public void Pads_AreAnnounced_OthersIgnored_LightSet()
	{
		World();
		// With ignoring on, only the joystick added with the DualShock4Extension is enabled.
		MetaManager.I().SetControllerIgnoreTo(true);
		var light = new DualShock4Extension();
		Joystick a = ReInput.controllers.AddJoystick("A", light), b = ReInput.controllers.AddJoystick("B");
		Frames(2);
		Assert.True(a.enabled && !b.enabled);
		ReInput.controllers.RemoveJoystick(b);
		Assert.Equal("Controller \"B\" has disconnected!", UI_ErrorTip.instance.textContainer.text);
		IC.SetControllerLightColor(Color.red);
		IC.SetControllerFlash(0.1f, 0.2f, 1f);
		Assert.True(light.lightColor == Color.red && light.lightFlashing);
		Frames(11);
		Assert.False(light.lightFlashing);
	}

	[Fact]
	public void Glyphs_FromTheKeyboardTable_ClickForSelect_FixedOnSwitch()
	{
		World();
		string Icon(string action, bool mouse = false) => IC.GetIconForAction(action, AxisRange.Positive, mouse).name;
		// On the keyboard, a mouse query gives the mouse button, Grumboire gives the blank key
		// glyph, and No gives the error glyph.
		Assert.Equal(new[] { "key_E", "mouse_left", "key_blank", "glyph_error" }, new[] { Icon("Context1"), Icon("Select", true), Icon("Grumboire"), Icon("No") });
		UI_DebugBox debug = UIManager.I().GetPanel<UI_DebugBox>();
		debug.Init();
		// The debug box's force nin buttons entry switches glyphs to the switch set, where EndTurn
		// has no glyph; clicking it again restores the keys.
		Click(System.Array.Find(debug.lbh.uiList.items, i => i.GetComponentInChildren<TMPro.TMP_Text>().text == "force nin buttons").GetComponentInChildren<UnityEngine.UI.Button>().gameObject);
		Assert.Equal(new[] { "switch_A", "switch_B", "glyph_missing" }, new[] { Icon("Context1"), Icon("Cancel"), Icon("EndTurn") });
		Click(System.Array.Find(debug.lbh.uiList.items, i => i.GetComponentInChildren<TMPro.TMP_Text>().text == "force nin buttons").GetComponentInChildren<UnityEngine.UI.Button>().gameObject);
		Assert.Equal("key_E", Icon("Context1"));
	}

	[Fact]
	public void FinalTapWait_CallsBackWhenTheMeterIsFull()
	{
		var taps = new Taps { tapRequirement = 3, timesTapped = 3, timesTapped_lerp = 2.5f };
		int done = 0;
		IC.FinalTapWait(() => done++, taps);
		Frames(2);
		Assert.Equal(0, done);
		// The callback waits for the lerped count to come near the requirement: 2.5 of 3 is not
		// enough but 2.95 is, and the tap count then resets to 0.
		taps.timesTapped_lerp = 2.95f;
		Frames(1);
		Assert.True(done == 1 && taps.timesTapped == 0);
	}
}
