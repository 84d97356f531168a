using System;
using TMPro;
using UnityEngine;

/// <summary>
/// "You got it!": Go gives the player the rewards (gummies, items, recipes, custom unlocks) and shows them one at a
/// time, the player holding each one up (unless hide) beside whoever gave it (from); confirm, or a few seconds
/// without canInput, moves on, and after the last one the panel closes and onClose runs.
/// </summary>
public class UI_JunkGet_Simple : UI_Panel, IRecordInstance
{
	public static UI_JunkGet_Simple instance;
	public static TextObject youGot;
	public static TextObject unlocked;

	public TMP_Text rewardName;
	public RenderUIMesh rewardMesh;
	public Transform playerHook;
	public Transform npcHook;
	public float secondsPerRewardWithoutInput = 2.5f;

	public Action onClose;

	Reward[] rewards = new Reward[0];
	int shown;
	float shownFor;
	bool canInput;
	NPCName from = NPCName.nobody;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Go(Reward[] given, NPCName giver = NPCName.nobody, bool hide = false, bool canInput = true)
	{
		if (youGot == null)
		{
			youGot = TextObject.Create("UI_JunkGet/youGot", "You got {0}!");
		}
		foreach (Reward reward in given)
		{
			Give(reward);
		}
		rewards = given;
		this.canInput = canInput;
		from = giver;
		if (hide)
		{
			UIPlayer.I().BeHidden();
		}
		else
		{
			UIPlayer.I().BeDrawn(playerHook);
		}
		if (from != NPCName.nobody)
		{
			UINPC.Get(from, npcHook);
		}
		Show(0);
	}

	static void Give(Reward reward)
	{
		InventoryManager inventory = ManagerSingleton<InventoryManager>.I();
		switch (reward.rewardType)
		{
			case Reward.RewardType.money:
				inventory.money += reward.quantity;
				break;
			case Reward.RewardType.item:
				CollectableItem item = reward.item as CollectableItem;
				// What does not fit in the pockets is dropped at the player's feet.
				if (item != null && !InventoryManager.PlayerInv().Add(item, reward.quantity))
				{
					inventory.DropItem(new InventoryCell(item, reward.quantity));
				}
				break;
			case Reward.RewardType.recipe:
				CraftingRecipe recipe = reward.item as CraftingRecipe;
				if (recipe != null)
				{
					recipe.Unlock();
				}
				break;
			case Reward.RewardType.customUnlock:
				UnlockCustomUnlock(reward.customUnlockType, reward.customUnlock_desc_obj);
				break;
		}
	}

	/// <summary>
	/// A custom unlock has no item to give: the player is told what it opens.
	/// </summary>
	public static void UnlockCustomUnlock(string customUnlockType, string description)
	{
		if (unlocked == null)
		{
			unlocked = TextObject.Create("UI_JunkGet/unlocked", "Unlocked: {0}");
		}
		Debug.Log("custom unlock " + customUnlockType);
		ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>(null, 1).ShowText(unlocked.ToString(description), false);
	}

	void Show(int index)
	{
		shown = index;
		shownFor = 0f;
		if (index >= rewards.Length)
		{
			BeginClose();
			return;
		}
		Reward reward = rewards[index];
		rewardName.text = youGot.ToString(reward.DisplayName());
		if (reward.item != null)
		{
			reward.item.RenderUIMesh(rewardMesh);
		}
		else if (reward.rewardType == Reward.RewardType.money)
		{
			rewardMesh.Render(GraphicsLibrary.Get().gummiesMesh, GraphicsLibrary.Get().justForGummies);
		}
		else
		{
			rewardMesh.End();
		}
	}

	/// <summary>
	/// Puts the popup in front of the grumboire, which it opens over.
	/// </summary>
	public void ForegroundForGrumboire()
	{
		ModalLayerMoveForward(1000);
	}

	void Update()
	{
		if (closing)
		{
			return;
		}
		shownFor += Time.unscaledDeltaTime;
		bool next = !canInput && shownFor >= secondsPerRewardWithoutInput;
		if (canInput && !opening && ManagerSingleton<UIManager>.I().highestModal == this)
		{
			InputController input;
			Rewired.Player player;
			InputController.GetInputObjects(out input, out player);
			next = input.ConfirmBtnDown(player) || input.CancelBtn(player);
		}
		if (next)
		{
			Show(shown + 1);
		}
	}

	public override void OnPanelIsClosing()
	{
		UIPlayer.I().BeHidden();
		if (from != NPCName.nobody)
		{
			UINPC.End(from);
		}
		if (onClose != null)
		{
			onClose();
		}
	}
}
