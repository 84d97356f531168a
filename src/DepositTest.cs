using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A donation box in the world: for a town task (tp) or, with isNotTownProjectDeposit, for a quest. The player
/// pours the required items into it (UI_DepositTest), one slot per requirement, and the pile of what is in shows
/// on the box. What was put in stays in the box when the scene is left.
/// </summary>
public class DepositTest : MonoBehaviour, IInteractable
{
	/// <summary>
	/// What the box asks for: items and how many of each.
	/// </summary>
	[Serializable]
	public class DepositRequirements
	{
		public ItemLibrary.ItemAndAmount[] items = new ItemLibrary.ItemAndAmount[0];

		/// <summary>
		/// Whether the container holds every required item, each as many as asked.
		/// </summary>
		public bool PlayerHas(InventoryContainer c)
		{
			for (int i = 0; i < items.Length; i++)
			{
				if (c.NumberOfThisItem(items[i].itm) < NumberOfThisItem(items[i].itm))
				{
					return false;
				}
			}
			return true;
		}

		public bool IncludesThis(CollectableItem item)
		{
			return NumberOfThisItem(item) > 0;
		}

		/// <summary>
		/// How many of the item are asked for, over every requirement that names it.
		/// </summary>
		public int NumberOfThisItem(CollectableItem item)
		{
			int n = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].itm == item)
				{
					n += items[i].amount;
				}
			}
			return n;
		}
	}

	/// <summary>
	/// The boxes' contents, by box, kept with the world (and saved with it).
	/// </summary>
	static Dictionary<string, InventoryContainer> deposits => ManagerSingleton<WorldManager>.I().deposits;

	public TownProjects.TownProjectTag townProject;
	public bool isNotTownProjectDeposit;
	public QuestData associatedQuest;
	public DepositRequirements depositRequirements = new DepositRequirements();
	public string depositName;
	[TextArea] public string depositMessage;
	/// <summary>
	/// Where the pile of deposited items shows (the box itself when unset); renderAsEmpty hides it.
	/// </summary>
	public Transform stackHook;
	public float stackStep = 0.3f;
	[NonSerialized] public bool renderAsEmpty;

	readonly List<GameObject> stack = new List<GameObject>();

	public TownProjectState tp
	{
		get { return TownProjectState.Get(townProject, true); }
	}

	/// <summary>
	/// One slot per requirement, in the same order.
	/// </summary>
	public InventoryContainer depositedItems
	{
		get
		{
			string key = isNotTownProjectDeposit ? "quest_" + depositName : "townProject_" + townProject;
			InventoryContainer c;
			if (!deposits.TryGetValue(key, out c))
			{
				c = new InventoryContainer(depositRequirements.items.Length);
				deposits[key] = c;
			}
			return c;
		}
	}

	void Start()
	{
		RefreshStack();
		// A town task to be done here shows its marker over the box.
		if (!isNotTownProjectDeposit && tp.Status == TownProjects.TownProjectStatus.available)
			Instantiate(Resources.Load<GameObject>("Prefabs/TownProjectIndicator")).GetComponent<TownProjectIndicator>().Init(transform, townProject, 2f);
	}

	public bool CanBeInteractedWith()
	{
		return isNotTownProjectDeposit || !tp.IsDone();
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += OpenDeposit;
		}
	}

	void OpenDeposit(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_DepositTest>().Init(this);
	}

	static CollectableItem Gummies()
	{
		return FullItemLibrary.Get().GetItem("gummiesitem");
	}

	public bool RequiresGummies()
	{
		return depositRequirements.IncludesThis(Gummies());
	}

	public bool RequirementsHaveBeenDeposited()
	{
		return depositRequirements.PlayerHas(depositedItems);
	}

	/// <summary>
	/// Fills every slot up to its requirement from the pockets (gummies from the purse), as far as they go.
	/// </summary>
	public void PullAllFromPlayerInventory()
	{
		InventoryContainer box = depositedItems;
		InventoryContainer pockets = InventoryManager.PlayerInv();
		CollectableItem gummies = Gummies();
		for (int i = 0; i < depositRequirements.items.Length && i < box.itms.Count; i++)
		{
			ItemLibrary.ItemAndAmount req = depositRequirements.items[i];
			InventoryCell slot = box.itms[i];
			slot.Limit(req);
			int missing = req.amount - (slot.IsEmpty() ? 0 : slot.amt);
			if (missing <= 0)
			{
				continue;
			}
			int take;
			if (req.itm == gummies)
			{
				// The gummy cell is the purse as the inventory screens show it: its amount is written back to money.
				InventoryCell purse = NewInventoryRenderer.GummyCell();
				take = Mathf.Min(missing, purse.amt);
				purse.amt -= take;
				NewInventoryRenderer.GummyCell();
			}
			else
			{
				take = pockets.ConsumeThis(req.itm, missing);
			}
			if (take <= 0)
			{
				continue;
			}
			if (slot.IsEmpty())
			{
				slot.SetItemAndQuantity(req.itm, 0);
			}
			slot.AddAmount(take);
		}
	}

	/// <summary>
	/// Shows the pile of what is in: one of each deposited item, stacked up from the hook.
	/// </summary>
	public void RefreshStack()
	{
		for (int i = 0; i < stack.Count; i++)
		{
			if (stack[i] != null)
			{
				Destroy(stack[i]);
			}
		}
		stack.Clear();
		if (renderAsEmpty)
		{
			return;
		}
		Transform hook = stackHook != null ? stackHook : transform;
		foreach (InventoryCell cell in depositedItems.itms)
		{
			if (cell.IsEmpty() || cell.template.mesh == null)
			{
				continue;
			}
			GameObject go = HelperMonkey.MakeMesh(cell.template.mesh);
			go.transform.SetParent(hook, false);
			go.transform.localPosition = Vector3.up * stackStep * stack.Count;
			stack.Add(go);
		}
	}

	/// <summary>
	/// The box is done with: it goes in a puff.
	/// </summary>
	public void PoofDestroy()
	{
		GameObject poof = DataLibrary.Get().mobletPoof;
		if (poof != null)
		{
			Instantiate(poof, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}
}
