/*
 * Shows a dialog inviting an ooblet to join the player's followers, zooming the camera onto it
 * while the game is in cutscene state. Init saves the camera target and setting, points the camera
 * at the ooblet, hides the player through ToggleRenderers and snaps to the cutscene view. Cancel
 * undoes each of these in turn, puts the ooblet back into its targeting state and returns the game
 * to normal. Yes calls the static JoinEntourage and then runs Cancel only when the join succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using System;
using Fabric;
using Prime31.ZestKit;
using LaundryBear.Platform;

public class UI_HomebuddyDialog : UI_Panel, IRecordInstance {
	public static UI_HomebuddyDialog instance;
	
	public TMP_Text[] text;
	public RectTransform box;
	
	/// <summary>
	/// Camera target and setting from before Init, restored by Cancel.
	/// </summary>
	Transform originaltarget;
	
	CameraSetting originalsetting;
	
	OobletBehaviour ooblet;
	
	public GameObject msg;
	public AltButtonJuice2 joinBtn;
	
	public RectTransform container;
	public TMP_Text msg_text;

	public float offsetIfTooSad;




	public void RecordInstance() {instance = this;}
	public void Init(OobletBehaviour oob)
	{
		ooblet = oob;
		
		originaltarget = CameraLerp.instance.cameraTarget;
		originalsetting = CameraLerp.instance.cameraSetting;
		
		CameraLerp.instance.ChangeTarget(oob.transform);
		CameraLerp.instance.SwitchState("cutsceneZommedInCam3");
		
		text[0].text = oob.Stats().oobletType.species.ToString();
		text[1].text = oob.Stats().oobletType.species.ToString();
		
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
		// Cancel calls ToggleRenderers again, so the two calls must stay paired.
		Player.instance.ToggleRenderers();

        // Snaps at once instead of lerping to the new view.
        CameraLerp.instance.InstantSnapToState();
	}
	
	public void Yes()
	{
		// On failure JoinEntourage has already shown an error tip and the dialog stays open.
		if(JoinEntourage(ooblet.Stats()))
			Cancel();
	}
	
	public void Cancel()
	{
		// Only one of these casts can match a given ooblet; each resets its own kind of state.
		HomeBuddy hb = ooblet as HomeBuddy;
		DepositedOoblet dep = ooblet as DepositedOoblet;
		
		Player.instance.ToggleRenderers();
	
		if(hb != null)
		{
			hb.state = HomeBuddy.oobstate.needTarget;
		}
		
		if(dep!=null)
		{
			dep.EnterState(DepositedOoblet.State.needTarget);
		}
		
		CameraLerp.instance.ChangeTarget(originaltarget);
		CameraLerp.instance.SwitchState(originalsetting);
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal, 0f);
		
		BeginClose();
	}
	
	string PossessiveFormOobletName()
	{
		// Adds only an apostrophe after a final lowercase s, so "Moss" becomes "Moss'" and "Fern"
		// becomes "Fern's".
		string n = ooblet.Stats().oobletType.visualName; string s = n[n.Length-1] == 's' ? "'" : "'s"; s = n + s;
		s = GraphicsLibrary.Get().HighlightRichText(s, GraphicsLibrary.Get().yellowColour);
		
		return s;
	}
	
	public static bool JoinEntourage(OobletStats ooblet)
	{
		// Farm space is checked only for ooblets that are not already the player's; the
		// follow-baby cap is checked for every ooblet.
		bool previouslyNotPlayerOoblet = ManagerSingleton<OobletManager>.I().GetPlayerOobletByStats(ooblet) == null;
		
		bool enoughRoom = true;
		
		string errorMessage = "";
		
		int maxBuddies = OobletManager.maxFollowBabies;
		
		if(previouslyNotPlayerOoblet)
		{
			if(!ManagerSingleton<OobletManager>.I().RoomInPlayerOoblets())
			{
				enoughRoom = false;
				errorMessage = "you only have room on your farm for playerOoblets ooblets!";	
				
				errorMessage = errorMessage.Replace("playerOoblets", GraphicsLibrary.Get().HighlightRichText(ManagerSingleton<OobletManager>.I().MaxPlayerOoblets().ToString(), GraphicsLibrary.Get().redxColour));
			}
		}
		
		// The cap check is skipped once farm space has failed, so only the first error message is
		// shown.
		if(enoughRoom && ManagerSingleton<OobletManager>.I().NumberOfFollowBabies(false) >= maxBuddies)
		{
			enoughRoom = false;
			errorMessage = "you can't have more than entsize follow babies right now!";
			
			errorMessage = errorMessage.Replace("entsize", GraphicsLibrary.Get().HighlightRichText(maxBuddies.ToString(), GraphicsLibrary.Get().redxColour));
		}
		
		if(enoughRoom)
		{
			if(previouslyNotPlayerOoblet)
			{
				// A new ooblet is registered as the player's before it starts following.
				ManagerSingleton<OobletManager>.I().MakePlayerOoblet_Existing(ooblet);
			}
				
			ooblet.OC().BecomeFollowBaby().Init(true, Player.instance);
			ooblet.RemoveFromWildlands();
		}
		else
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(errorMessage, 4, true, true, true);
		}
		
		return enoughRoom;
	}
	
	public void Update()
	{
		if(closing)
			return;
			
		InputController con; Rewired.Player player;
		InputController.GetInputObjects(out con, out player);
		
		
		if (con.CancelBtn(player))
			Cancel();
	}
}
