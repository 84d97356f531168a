/*
 * Holds the game's text as a ScriptableObject asset. Get loads it lazily from DataLibrary and, on
 * that first access, builds the NonSerialized player-thought TextObjects, each with a localization
 * key and an English fallback. The static texts, along with many other classes' strings, are built
 * only by LocalizeStrings_Glob, which is a separate call. ClubhouseName builds display names from
 * the first entry of each clubhouse's details array, and UUIDableString looks up text entries by
 * uuid.
 */
using System;
using UnityEngine;

public class TextLibrary : ScriptableObject {
	
	public string level;
	
	public string battleConfirmText;

	/// <summary>
	/// Null until the first Get call, then reused.
	/// </summary>
	private static TextLibrary instance;
	
	public string[] frunbunsDetails;
	
	public string[] mossproutsDetails;
	
	public string[] peaksnubsDetails;
	
	public string[] mimpinsDetails;
	
	public string wantsToBattle;
	
	public string[] regionUnlockHeaders;
	public string[] regionUnlockDescriptions;
	
	public Sprite energyGraphic;

	[TextArea]
	public string energyText;
	
	[TextArea(3, 200)]
	public string welcomeText;
	
	public string[] randomPlayerNames;

	public string wildOobletPopup;
	
	[TextArea]
	public string splainFarming;
	
	public string[] treabieShrineDesc;
	
	public string progressDayHelper;
	public string progressDayHelper2;
	
	public string[] oobcoopDescriptions;

	public UUIDableString[] uuidableStrings;

	public TextObject gotsapon_noToken;

	public TextObject gotsapon_notEnoughToken;

	[TextArea(3, 200)]
	public string disclaimerText;

	/// <summary>
	/// These are not stored in the asset; LocalizeStrings creates them when Get first loads the
	/// instance.
	/// </summary>
	[NonSerialized]
	public TextObject iNeedANap;
	[NonSerialized]
	public TextObject tinstleReminder;

	[NonSerialized]
	public TextObject playerThoughts_balloonInProgress;

	[NonSerialized]
	public TextObject wearUniform;
	
	[NonSerialized]
	public TextObject bungleMineNeedKey;

	[NonSerialized]
	public TextObject iWonderWhatThisIs;
	
	[NonSerialized]
	public TextObject rugnoliasHankerBot;

	[NonSerialized]
	public TextObject oddLookingRock;

	[NonSerialized]
	public TextObject cantMeltNotCold;

	[NonSerialized]
	public TextObject alreadyMelted;
	
	[NonSerialized]
	public TextObject noRoomForOoblets;

	[NonSerialized]
	public TextObject inventoryFull;

	[NonSerialized]
	public TextObject tutorial_waterCropsBeforeLeaving;
	
	[NonSerialized]
	public TextObject tutorial_dontLeaveBadgetown;
	
	/// <summary>
	/// Static, and null until LocalizeStrings_S runs through LocalizeStrings_Glob.
	/// </summary>
	public static TextObject youCantDoThatRightNow;
	
	public static TextObject stopTilling;
	public static TextObject andxMoreTasks;
	public static TextLibrary Get() {
		if (TextLibrary.instance == null) {
			TextLibrary.instance = DataLibrary.Get().textLibrary;
			TextLibrary.instance.Init();
		}
		return TextLibrary.instance;
	}

	/// <summary>
	/// The colour is picked by casting ch to int as an index into clubColors. For example, index 1
	/// gives "&lt;color=#37A46A&gt;name&lt;/color&gt;" when richText is true, or just the name
	/// otherwise. Clubhouse.none is labelled "Clubhouse".
	/// </summary>
	public static string ClubhouseName(Clubhouse ch, bool richText) {
		string text = richText ? "<color=[color]>[n]</color>" : "[n]";
		string[] clubColors = new string[] {
			"#000000",
			"#37A46A",
			"#D12A75",
			"#62C849",
			"#2B71D2"
		};
		text = text.Replace("[color]", clubColors[(int)ch]);
		string clubName;
		if (ch == Clubhouse.none) {
			clubName = "Clubhouse";
		}
		else {
			clubName = TextLibrary.ClubhouseName(ch);
		}
		return text.Replace("[n]", clubName);
	}

	/// <summary>
	/// Uses element 0 of the matching details array, so each array needs at least one entry. Any
	/// other value returns the literal "none".
	/// </summary>
	public static string ClubhouseName(Clubhouse ch) {
		switch (ch) {
		case Clubhouse.frunbuns:
			return TextLibrary.Get().frunbunsDetails[0];
		case Clubhouse.mossprouts:
			return TextLibrary.Get().mossproutsDetails[0];
		case Clubhouse.mimpins:
			return TextLibrary.Get().mimpinsDetails[0];
		case Clubhouse.peaksnubs:
			return TextLibrary.Get().peaksnubsDetails[0];
		default:
			return "none";
		}
	}
	[Serializable]
	public class UUIDableString
	{
		public string uuid;

		public string text;

		/// <summary>
		/// An empty group tag falls back to "UI_Misc" in text_obj.
		/// </summary>
		public string localizedGroupTagIfApplicable = "UI_Quests";

		/// <summary>
		/// Builds a new TextObject on every read, keyed as group + "/" + uuid with text as the
		/// fallback. For example, the default group and uuid "abc" give the key "UI_Quests/abc".
		/// </summary>
		public string text_obj
		{
			get
			{
				return TextObject.Create((localizedGroupTagIfApplicable == "" ? "UI_Misc" : localizedGroupTagIfApplicable) + "/" + uuid, text, "").ToString();
			}
		}

		/// <summary>
		/// Linear scan that returns the first entry with an equal uuid, or null if none matches.
		/// </summary>
		public static UUIDableString Get(string uuid)
		{
			for (int i = 0; i < TextLibrary.Get().uuidableStrings.Length; i++)
			{
				if (TextLibrary.Get().uuidableStrings[i].uuid == uuid) {
					return TextLibrary.Get().uuidableStrings[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Strips the wrapper, so "&lt;stringuuid='abc'&gt;" becomes "abc" before the lookup.
		/// </summary>
		public static UUIDableString Get_FromPath(string path)
		{
			return Get(path.Replace("<stringuuid='", "").Replace("'>", ""));
		}
	}
	private void Init() {
		LocalizeStrings();
	}
	private void LocalizeStrings()
	{
		this.iNeedANap = TextObject.Create("PlayerCharSpeak/iNeedANap", "I need a nap...", "");
		this.tinstleReminder = TextObject.Create("PlayerCharSpeak/tinstleReminder", "I should go see what Tinstle wanted at the town hall...", "");
		this.playerThoughts_balloonInProgress = TextObject.Create("PlayerCharSpeak/balloonInProgress", "I think Gimble is still fixing her balloon...", "");
		this.wearUniform = TextObject.Create("PlayerCharSpeak/bungleMineWearUniform", "I should wear the uniform before I get caught.", "");
		this.bungleMineNeedKey = TextObject.Create("PlayerCharSpeak/bungleMineNeedKey", "I need a key to open this.", "");
		this.iWonderWhatThisIs = TextObject.Create("PlayerCharSpeak/iWonderWhatThisIs", "I wonder what this is...", "");
		this.rugnoliasHankerBot = TextObject.Create("PlayerCharSpeak/rugnoliasHankerBot", "It's Rugnolia's Hanker Bot invention!", "");
		this.oddLookingRock = TextObject.Create("PlayerCharSpeak/oddLookingRock", "A slightly odd looking rock", "");
		this.cantMeltNotCold = TextObject.Create("PlayerCharSpeak/cantMeltNotCold", "It's not even cold today!", "");
		this.alreadyMelted = TextObject.Create("PlayerCharSpeak/alreadyMelted", "There's already Meltilizer here!", "");
		this.noRoomForOoblets = TextObject.Create("PlayerCharSpeak/noRoomForOoblets", "There isn't any space for more ooblets. I should build or upgrade some oobcoops!", "");
		this.inventoryFull = TextObject.Create("PlayerCharSpeak/inventoryFull", "My pockets are already filled to the tippiest of tops!", "");
		this.tutorial_waterCropsBeforeLeaving = TextObject.Create("PlayerCharSpeak/tutorial_waterCropsBeforeLeaving", "I should really water my crops first.", "");
		this.tutorial_dontLeaveBadgetown = TextObject.Create("PlayerCharSpeak/dontLeave", "I think I should be doing something else.", "");
	}
	
	private static void LocalizeStrings_S()
	{
		TextLibrary.youCantDoThatRightNow = TextObject.QuickObj("You can't do that right now!", "UI_Misc", 20, "");
		TextLibrary.stopTilling = TextObject.Create("PlayerCharSpeak/stopTilling", "That's enough...", "");
		TextLibrary.andxMoreTasks = TextObject.Create("UI_Misc/quests_andXMore", "{1} to see +{0} other tasks", "");
	}
	/// <summary>
	/// Runs the static string setup of this class and of each listed class in turn.
	/// </summary>
	public static void LocalizeStrings_Glob()
	{
		LocalizeStrings_S();
		NewPhysicsPickup.LocalizeStrings();
		UI_HairChooser_New.LocalizeStrings();
		UI_QuestBoardQuests.LocalizeStrings();
		UI_ShopCheckout.LocalizeStrings();
		UI_OobletInfoNew.LocalizeStrings();
		UI_OobletChallengePopup2.LocalizeStrings();
		MerchantInteractor.LocalizeStrings();
		SleeperBed.LocalizeStrings();
		UI_Processor.LocalizeStrings();
		UI_TinstleTaskInitiate.LocalizeStrings();
		PlaceItemHelper.LocalizeStrings();
		UI_Printer.LocalizeStrings();
		UI_NewContainer.LocalizeStrings();
		UI_OobCoopUI.LocalizeStrings();
		UI_FigurineGroup.LocalizeStrings();
		PotionHelper.LocalizeStrings();
		OobletInfo_AccessoriesInInventory.LocalizeStrings();
		PhotoBooth.LocalizeStrings();
		TileStuff.TileData.LocalizeStrings();
		DoorOpener_Player.LocalizeStrings();
		UI_Inventory.LocalizeStrings();
		UI_SimpleItemDescriber.LocalizeStrings();
		CollectableItem.CollectableItemLocalizeStrings();
		OobletListRenderer.LocalizeStrings();
		UI_TinstleTasks_New.LocalizeStrings();
		UI_WorldMap.LocalizeStrings();
		WearableItem.WearableItemLocalizeStrings();
		UI_Wardrobe.LocalizeStrings();
		UI_TournamentLedger.LocalizeStrings();
		UI_BattleOobletSelector.LocalizeStrings();
		BattlePlan.LocalizeStrings();
		EventChain_TippyTop.LocalizeStrings();
		UI_BattlePlanner.LocalizeStrings();
		NPCLibrary.LocalizeStrings();
		UI_KapowText.LocalizeStrings();
		UI_SparkleSpend.LocalizeStrings();
		UI_MailMessage.LocalizeStrings();
		BattleRewarder.LocalizeStrings();
		UI_Wildlands.LocalizeStrings();
		UI_Settings.LocalizeStrings();
		UI_ErrorTip.LocalizeStrings();
		UI_Oobnet_Purchase.LocalizeStrings();
		UI_Purchase_New2.LocalizeStrings();
		UI_SaveFileCreator2.LocalizeStrings();
		UI_ContextMenu.LocalizeStrings();
		UI_QueuedAlert.LocalizeStrings();
		PlayerOoblet.OobletJob.LocalizeStrings();
		UI_NewOnScreenKeyboard.LocalizeStrings();
		UI_Oven.LocalizeStrings();
		UI_FriendshipHUD.LocalizeStrings();
	}

}
