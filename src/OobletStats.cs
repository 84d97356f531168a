using System;
using System.Collections.Generic;
using TileStuff;
using UnityEngine;

/// <summary>
/// One ooblet: who it is (species, rarity, nickname, level, moves, accessories), where it is (status, coop,
/// job) and its bodies (the one in the world and the copies drawn in the UI). Saved whole with its
/// PlayerOoblet; the bodies, coop and job are not saved.
/// </summary>
[Serializable]
public class OobletStats
{
	/// <summary>
	/// Lists sort by this order, following ooblets first. Cast from an index by OobletListRenderer.
	/// </summary>
	public enum Status
	{
		following,
		atHome,
		oobcoop,
		oobcoop_new,
		workingAtProcessor,
		inWildlands
	}

	[Serializable]
	public class MoveSlot
	{
		public BattleMove_New moveObj;
		public bool hasBeenUnlocked;
	}

	[Serializable]
	public class MoveSet
	{
		public MoveSlot[] moves = new MoveSlot[0];
	}

	public OobletSpecies species;
	public OobletSpeciesData.SpeciesVariation.Rarity rarity;
	public string NickName = "";
	public int level = 1;
	public int XP;
	public Status status;
	public int embiggened_state;
	public MoveSet moveSet = new MoveSet();
	public List<OobletAccessory> accessories = new List<OobletAccessory>();
	public SceneTag workScene;

	[NonSerialized] public GameObject oobletInWorld;
	[NonSerialized] public TileObject_Furniture cached_coop;
	[NonSerialized] public PlayerOoblet.OobletJob job;
	[NonSerialized] Dictionary<int, UIOoblet> uiOoblets;

	public OobletSpeciesData oobletType
	{
		get { return OobletSpeciesData.Get(species); }
	}

	public OobletSpeciesData.RigType GetRigType()
	{
		return oobletType.rigType;
	}

	/// <summary>
	/// A copy with its own lists; it has no bodies, coop or job of its own.
	/// </summary>
	public OobletStats Clone()
	{
		OobletStats c = (OobletStats)MemberwiseClone();
		c.accessories = accessories == null ? new List<OobletAccessory>() : new List<OobletAccessory>(accessories);
		c.moveSet = new MoveSet();
		if (moveSet != null && moveSet.moves != null)
		{
			c.moveSet.moves = new MoveSlot[moveSet.moves.Length];
			for (int i = 0; i < moveSet.moves.Length; i++)
			{
				if (moveSet.moves[i] == null) continue;
				c.moveSet.moves[i] = new MoveSlot { moveObj = moveSet.moves[i].moveObj, hasBeenUnlocked = moveSet.moves[i].hasBeenUnlocked };
			}
		}
		c.oobletInWorld = null;
		c.cached_coop = null;
		c.job = null;
		c.uiOoblets = null;
		return c;
	}

	/// <summary>
	/// Three copies of this ooblet, in the order common, unusual, gleamy.
	/// </summary>
	public OobletStats[] GetVariationPreviewHelpers()
	{
		OobletStats[] res = new OobletStats[3];
		for (int i = 0; i < res.Length; i++)
		{
			res[i] = Clone();
			res[i].rarity = (OobletSpeciesData.SpeciesVariation.Rarity)i;
		}
		return res;
	}

	// --- where it is ---

	public bool AtHome()
	{
		return status == Status.atHome;
	}

	public bool AssignedToCoopOrProcessor()
	{
		return status == Status.oobcoop || status == Status.oobcoop_new || status == Status.workingAtProcessor;
	}

	/// <summary>
	/// The coop or processor this ooblet is assigned to, as the coop interior last recorded it; null when it
	/// is in none.
	/// </summary>
	public TileObject_Furniture MyCoop()
	{
		if (cached_coop == null || cached_coop.oobcoop_assignedOoblets == null)
			return null;
		if (Array.IndexOf(cached_coop.oobcoop_assignedOoblets, this) == -1)
			return null;
		return cached_coop;
	}

	public TextObject[] GetWorkComment()
	{
		return PlayerOoblet.OobletJob.GetWorkComment(this, job);
	}

	public void RemoveFromWildlands()
	{
		List<OobletStats> deposited = ManagerSingleton<OobletManager>.I().depositedOobletsInWildlands;
		if (deposited != null)
			deposited.Remove(this);
	}

	/// <summary>
	/// Gives the body in the world the behaviour that fits the status: following the player, wandering at
	/// home or in the wildlands, or none while it works.
	/// </summary>
	public void RefreshBehaviour()
	{
		OobletController oc = OC();
		if (oc == null)
			return;
		switch (status)
		{
			case Status.following:
				if (Player.HasInstance)
					oc.BecomeFollowBaby().Init(false, Player.instance);
				break;
			case Status.atHome:
				oc.BecomeBehaviour<HomeBuddy>();
				break;
			case Status.inWildlands:
				oc.BecomeBehaviour<DepositedOoblet>();
				break;
			default:
				oc.BecomeBehaviour<OobletBehaviour>();
				break;
		}
	}

	// --- bodies ---

	public OobletController OC()
	{
		return oobletInWorld == null ? null : oobletInWorld.GetComponent<OobletController>();
	}

	public T GetOobOfType<T>() where T : Component
	{
		return oobletInWorld == null ? null : oobletInWorld.GetComponent<T>();
	}

	/// <summary>
	/// The copy of this ooblet drawn in the UI. Each index is its own copy, so two lists can show one ooblet
	/// at once; the copy is made on first use and again when rebuild is set or its hook was destroyed.
	/// stencil: drawn through a scroll mask; shadow: with a drop shadow.
	/// </summary>
	public UIOoblet UIOoblet(int index = 0, bool rebuild = false, bool stencil = false, bool shadow = false)
	{
		if (uiOoblets == null)
			uiOoblets = new Dictionary<int, UIOoblet>();
		UIOoblet ui;
		uiOoblets.TryGetValue(index, out ui);
		if (rebuild && ui != null)
		{
			UnityEngine.Object.Destroy(ui.gameObject);
			ui = null;
		}
		if (ui == null)
		{
			ui = global::UIOoblet.Create(this);
			uiOoblets[index] = ui;
		}
		ui.SetLook(stencil, shadow);
		return ui;
	}

	// --- accessories ---

	public OobletAccessory WornAccessoryOfType(OobletAccessory.AccessoryType type)
	{
		if (accessories == null)
			return null;
		for (int i = 0; i < accessories.Count; i++)
		{
			if (accessories[i] != null && accessories[i].type == type)
				return accessories[i];
		}
		return null;
	}

	/// <summary>
	/// Takes one accessory out of the cell and puts it on; one of the same type already worn goes back to the
	/// player's inventory.
	/// </summary>
	public void WearAccessory(OobletAccessory acc, InventoryCell cell)
	{
		if (acc == null)
			return;
		if (accessories == null)
			accessories = new List<OobletAccessory>();
		OobletAccessory old = WornAccessoryOfType(acc.type);
		if (old != null)
			UnWearAccessory(old);
		if (cell != null)
			cell.ConsumeOne();
		accessories.Add(acc);
	}

	/// <summary>
	/// Takes the accessory off and back into the player's inventory.
	/// </summary>
	public void UnWearAccessory(OobletAccessory acc)
	{
		if (accessories == null || !accessories.Remove(acc))
			return;
		InventoryManager.PlayerInv().Add(acc, 1, false);
	}

	/// <summary>
	/// Run each tick while following: an accessory the species can't wear (a wand without hands, shoes
	/// without legs) is taken off.
	/// </summary>
	public void TickAccessories()
	{
		if (accessories == null)
			return;
		accessories.RemoveAll(a => a == null);
		OobletSpeciesData data = oobletType;
		if (data == null)
			return;
		OobletAccessory wand = WornAccessoryOfType(OobletAccessory.AccessoryType.wand);
		if (wand != null && data.noHands)
			UnWearAccessory(wand);
		OobletAccessory shoes = WornAccessoryOfType(OobletAccessory.AccessoryType.shoes);
		if (shoes != null && data.noLegs)
			UnWearAccessory(shoes);
	}
}
