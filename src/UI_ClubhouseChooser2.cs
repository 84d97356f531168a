/*
 * Shows the four clubhouses one at a time as sliding detail cards and lets the player pick one to
 * join. Start builds the card list, with item 0 standing for the none value and hidden, then parks
 * every card off-screen and slides in frunbuns. Left and right input cycle through the clubhouses,
 * and each step slides the old card out and the new one in. The card that comes in gets its NPC
 * drawn, a dialogue bubble tied to that NPC's mouth, and its starter ooblet drawn every frame.
 * Choosing opens a confirmation, and confirming reports currentClubhouse and closes the panel.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Rewired;

public class UI_ClubhouseChooser2 : UI_Panel, IRecordInstance
{
	public static UI_ClubhouseChooser2 instance;
    public Transform onScreen, offScreen_left, offScreen_right;
    public ListBehaviourHandler clubhouseDeets;
	/// <summary>
	/// Set only by ShowClubhouse; Chosen and ConfirmChoose read it, so the confirmed club is
	/// whichever card is on screen when the player confirms.
	/// </summary>
	Clubhouse currentClubhouse;

	/// <summary>
	/// Indexed by clubhouse value, like the card list. Slot 0 is never filled because the none card
	/// returns before cloning.
	/// </summary>
	OobletStats[] ooblets;
	NPCStatus[] npcs;

	public void RecordInstance() {
		instance = this;
	}

	/// <summary>
	/// Gets the generic modal through UIManager when the chooser wakes; OnPanelIsClosing closes it
	/// again.
	/// </summary>
	void Awake(){
		ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 3);
	}

	public void Start(){
		UI_DialogueBubble_WithinModal.screenP = Vector2.zero;
		clubhouseDeets.renderDelegate += RenderClubHouseDetails;
		// RenderClubHouseDetails reads both arrays by list index, so they are built before the
		// five cards are filled. The null at index 0 matches the none card.
		ooblets = new OobletStats[5];
		npcs = new NPCStatus[] {
			null,
			NPCStatus.Get(NPCName.outgrid),
			NPCStatus.Get(NPCName.melda),
			NPCStatus.Get(NPCName.bazil),
			NPCStatus.Get(NPCName.videon)
		};
		clubhouseDeets.FillList(5);
		// Parking all four cards instantly to the left means the first ShowClubhouse always slides
		// in from a known place.
		HideClubhouse(Clubhouse.frunbuns, true, true);
		HideClubhouse(Clubhouse.mimpins, true, true);
		HideClubhouse(Clubhouse.mossprouts, true, true);
		HideClubhouse(Clubhouse.peaksnubs, true, true);
		ShowClubhouse(Clubhouse.frunbuns, true);
	}
	
	public override void OnPanelIsClosing(){
		UI_GenericModal.CloseIfInstanced();
	}

	public void ClubhouseUp(){
		// The cycle runs upward from mossprouts to mimpins. Going up from mimpins wraps back to
		// mossprouts; any other club moves to the next enum value.
		Clubhouse chouse = currentClubhouse==Clubhouse.mimpins? Clubhouse.mossprouts : currentClubhouse+1;
		// Going up, the old card leaves to the left and ShowClubhouse brings the new one in from
		// the right. ClubhouseDown mirrors both directions.
		HideClubhouse(currentClubhouse, true);
		ShowClubhouse(chouse, true);
    }

    public void ClubhouseDown(){
		Clubhouse chouse = currentClubhouse==Clubhouse.mossprouts? Clubhouse.mimpins : currentClubhouse-1;
		HideClubhouse(currentClubhouse, false, false);
		ShowClubhouse(chouse, false);
    }

	public void Update() {
		if (closing){
			return;
		}
		// Input is ignored while another modal, such as the join confirmation, sits above this
		// panel.
		if (ManagerSingleton<UIManager>.I().highestModal != this){
			return;
		}
		InputController.GetInputObjects(out var conn, out var player);		
		if (conn.TabRightBtn(player) || conn.UIHorizontalBtn(player) == 1){
			ClubhouseUp();
        }
		if (conn.TabLeftBtn(player) || conn.UIHorizontalBtn(player) == -1){
			ClubhouseDown();
        }
		// Starts at 1 because the none card is inactive and has no ooblet. Only cards whose hook
		// is active in the hierarchy redraw their ooblet each frame.
		for (int i = 1; i < 5; i++) {
			Transform hk = clubhouseDeets.uiList.items[i].transform.Find("oobletHook");
			if (hk.gameObject.activeInHierarchy) {
				Ooblet ooblet = ooblets[i].UIOoblet(0, false);
				ooblet.BeDrawn(hk);
			}
		}
	}
    
    private void HideClubhouse(Clubhouse ch, bool fwd, bool instant=false) {
        Transform chDeets = clubhouseDeets.uiList.items[(int)ch].transform;
        
        if (instant) {
            ManagerSingleton<UIManager>.I().SlideSection_Instant(chDeets, offScreen_left);
        }
        else {
            ManagerSingleton<UIManager>.I().SlideSection(chDeets, onScreen, fwd ? offScreen_left : offScreen_right, false, 0.5f);
        }

		// Hiding a card also closes any open dialogue bubble at once, so the outgoing NPC's line
		// never stays up over the incoming card.
		UI_DialogueBubble_WithinModal diabox = ManagerSingleton<UIManager>.I().GetPanel<UI_DialogueBubble_WithinModal>(null);
		if (diabox != null) {
			diabox.BeginInstantClose();
		}
	}

    public void ShowClubhouse(Clubhouse ch, bool fwd) {
        int chIndex = (int)ch;
		NPCName npcName = npcs[chIndex].npc;

		// Recorded before the slide starts, so input during the 0.75 s tween already steps from
		// the new club.
		currentClubhouse = ch;
        Transform chDeets = clubhouseDeets.uiList.items[chIndex].transform;
        ManagerSingleton<UIManager>.I().SlideSection(chDeets, fwd ? offScreen_right : offScreen_left, onScreen, true, 0.75f);

        // Indexed by the clubhouse's enum value, in the same order as npcs; entry 0 belongs to the
        // none value and is never shown.
        string[] dialogue = {
            "",
            "If you like adventure, the outdoors, and nature, you should join me at Mossprouts!",
            "We'd love to have you join Frunbuns! We're delightful!",
            "Peaksnubs don't do pitches. You should be pitching to me.",
            " I don't really know what to say about Mimpins. Or what to do with my hands."
        };

		UINPC.BeDrawn(npcName, chDeets.Find("npcHook"));
		ManagerSingleton<UIManager>.I().GetPanel<UI_DialogueBubble_WithinModal>(null).Write_NPC(dialogue[chIndex], npcName);
		// Hooks the bubble to the NPC's mouth. It may run off-screen sideways but is kept
		// on-screen vertically.
		UI_DialogueBubble_WithinModal.instance.customHk = UINPC.Gat(npcName).mouth;
        UI_DialogueBubble_WithinModal.instance.keepBubbleOnScreen = false;
        UI_DialogueBubble_WithinModal.instance.keepBubbleOnScreenVerticalOnly = true;
    }
    
    public override void OnPanelIsDestroyed() {
        // Skips index 0, whose npcs entry is null.
        for (int i = 1; i < 5; i++) {
            UINPC.End(npcs[i].npc);
        }
        UI_DialogueBubble_WithinModal.instance.BeginClose();
    }

	public void Chosen(){
		var deets = GetClubhouseDeets(currentClubhouse);
		var clubName = deets[0];
		// Entry 0 of the details array is the club's display name. Here it is highlighted before
		// going into the question.
		clubName = GraphicsLibrary.Get().HighlightRichText(clubName, "");
		string s = "Join [clubhouse]?".Replace("[clubhouse]", clubName);
		ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null).Init(s, 0, false);
		UI_ConfirmationDialog.instance.action += ConfirmChoose;
    }

	public static string[] GetClubhouseDeets(Clubhouse ch){
		switch(ch){
			case Clubhouse.frunbuns: return TextLibrary.Get().frunbunsDetails;
			case Clubhouse.mimpins: return TextLibrary.Get().mimpinsDetails;
			case Clubhouse.mossprouts: return TextLibrary.Get().mossproutsDetails;
			case Clubhouse.peaksnubs: return TextLibrary.Get().peaksnubsDetails;
		}
		// Returned for none or any value without a case; callers index the result straight away.
		return null;
	}

	public void ConfirmChoose(){
        EventChain_Cola_A.instance.ChoseClubhouse(currentClubhouse);
		BeginClose();
	}

	public void RenderClubHouseDetails(int index, Transform root){
		// The list index is read directly as a clubhouse value. Index 0 is none and its card is
		// simply deactivated.
		Clubhouse ch = (Clubhouse)index;
		if (ch == Clubhouse.none){
			root.gameObject.SetActive(false);
			return;
		}
		var arr = OobletLibrary.Get().clubStarterOoblets;
		// Each card keeps its own clone of the club's starter template, which Update then draws
		// into the card's oobletHook.
		ooblets[index] = OobletLibrary.Get().GetTemplate(arr[index]).Clone();
		var deets = GetClubhouseDeets(ch);
		UINPC.Get(npcs[index].npc, root.Find("npcHook"));
		foreach(var chouseName in root.Find("top/clubhouseName").GetComponentsInChildren<TMP_Text>()){
			// Entry 0 goes into every text under clubhouseName, including the colour layer that is
			// made rainbow below.
			chouseName.text = deets[0];
		}
		root.Find("top/oobletName").GetComponent<TMP_Text>().text = deets[1];
		root.GetComponentInChildren<ContainedText>().SetText(deets[2]);
		RainbowText.RenderRainbowText(GraphicsLibrary.Get().rainbowText, root.Find("top/clubhouseName/colour").GetComponent<TMP_Text>());
	}

}
