using UnityEngine;

namespace GameplayEntities
{
	/// <summary>
	/// A plant of the wildlands that a water-plants challenge wilts (WildsQuestManager). Watering it with the
	/// watering can in hand brings it back, and the challenge counts it.
	/// </summary>
	public class WildlandsPlant_Interactor : MonoBehaviour, IInteractable
	{
		public GameObject healthyModel;
		public GameObject wiltedModel;

		WildsQuestManager questManager;
		bool wilted;

		void Awake()
		{
			Show();
		}

		public void SetWilted(WildsQuestManager manager)
		{
			questManager = manager;
			wilted = true;
			Show();
		}

		void Show()
		{
			healthyModel.SetActive(!wilted);
			wiltedModel.SetActive(wilted);
		}

		public bool CanBeInteractedWith()
		{
			return wilted;
		}

		public void DetermineAction(PlayerInteraction i)
		{
			if (i.btnPress == 0 && HoldingWateringCan())
				i.completeAction += Water;
		}

		public string[] FetchHeaders()
		{
			return new string[0];
		}

		static bool HoldingWateringCan()
		{
			InventoryCell held = ManagerSingleton<InventoryManager>.I().SelectedHotbarItem();
			return held != null && !held.IsEmpty() && held.template.IsTaggedAs(ItemTag.wateringCan);
		}

		void Water(PlayerInteraction i)
		{
			if (!wilted)
				return;
			wilted = false;
			Show();
			questManager.PlantWatered(this);
		}
	}
}
