/*
 * Item data for harvested produce, built on CollectableItem. It adds what eating the item does:
 * player energy, ooblet ego, an extra timed effect and a shrine effect. Several overrides compare
 * referenceUUID against fixed strings, so a few specific items get a different wild quantity,
 * world size or message when consumed. PlayerEffect is a small saveable record whose Save hands
 * the work to HarvestedItemPlayerEffect_Save.
 */
using System;
using OobSave;
using UnityEngine;

public class HarvestedItem : CollectableItem
{
	[Serializable]
	public class PlayerEffect : SaveableClass
	{
		/// <summary>
		/// Each field is written by HarvestedItemPlayerEffect_Save.Save through this instance.
		/// </summary>
		public float value;

		public int duration;

		/// <summary>
		/// Stored inverted, so a newly created instance (false by default) reports IsNull() as true
		/// until something sets this flag.
		/// </summary>
		public bool isNotNull;

		public int savedIndex { get; set; }

		public bool isSaved { get; set; }

		/// <summary>
		/// Always true for every instance.
		/// </summary>
		public bool isImportantInstance => true;

		public void Save(NewSaveManager saveManager)
		{
			new HarvestedItemPlayerEffect_Save().Save(saveManager, this);
		}

		public bool IsNull()
		{
			return !isNotNull;
		}
	}

	public enum ItemConsumeEffect
	{
		none = 0,
		unused1 = 1,
		unused2 = 2,
		incRunSpeed = 3,
		incSprintDuration = 4,
		decEnergyDrain = 5,
		unused000 = 6,
		unused3 = 7,
		unused4 = 8,
		unuuuused = 9,
		unused888 = 10,
		groggy = 11,
		sleepyTea = 12
	}

	public enum TreabieShrineEffect
	{
		normal = 0,
		mamoonia = 1,
		portforward = 2,
		elswair = 3,
		nullwhere = 4,
		uncommon = 5,
		gleamy = 6
	}

	public WorldItemManager.CropTag associatedCrop2;

	public ItemConsumeEffect additionalConsumeEffect;

	public int additionalConsumeValue;

	public int additionalConsumeDuration;

	public int playerEnergyInc;

	public int oobletEgoInc;

	public TreabieShrineEffect treabieShrineEffect;

	public Material[] overrideMaterials;

	public int PlayerEnergyInc => playerEnergyInc;

	/// <summary>
	/// Uses the enum's integer value as an index, so treabieShrineDesc needs an entry at every
	/// value from 0 to 6.
	/// </summary>
	public string TreabieDesc()
	{
		return TextLibrary.Get().treabieShrineDesc[(int)treabieShrineEffect];
	}

	/// <summary>
	/// Triples the inherited price; for example, a base result of 20 becomes 60.
	/// </summary>
	public override int OobnetPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
		return base.OobnetPrice(discounted, wantedCurrency) * 3;
	}

	/// <summary>
	/// Details are only added for items tagged playerEat: first the energy gain, then the run speed
	/// bonus after a space when that effect is set. Both numbers are highlighted in the same
	/// colour. A newline separates the details from the base text, and nothing is added when
	/// details stay empty.
	/// </summary>
	public override string GetDescription(bool appendDetails = true)
	{
		string description = base.GetDescription();
		string details = "";
		if (appendDetails)
		{
			if (IsTaggedAs(ItemTag.playerEat))
			{
				string energyText = PlayerEnergyInc.ToString();
				energyText = GraphicsLibrary.Get().HighlightRichText(energyText, "#27A9CF");
				details += CollectableItem.energyDesc.ToString(energyText);
				if (additionalConsumeEffect == ItemConsumeEffect.incRunSpeed)
				{
					string runSpeedText = additionalConsumeValue.ToString();
					runSpeedText = GraphicsLibrary.Get().HighlightRichText(runSpeedText, "#27A9CF");
					if (details != "")
					{
						details += " ";
					}
					details += CollectableItem.runDesc.ToString(runSpeedText);
				}
			}
			if (!string.IsNullOrEmpty(details))
			{
				description += "\n";
				description += details;
			}
		}
		return description;
	}

	/// <summary>
	/// Always false, whatever the item's fields hold.
	/// </summary>
	public bool HasEffectOnOobletOtherThanEgoInc()
	{
		return false;
	}

	/// <summary>
	/// Items whose UUID matches one of two fixed values yield 3 or 4. Every other item yields 1,
	/// including one with a null UUID.
	/// </summary>
	public override int WildQuantity()
	{
		if (referenceUUID != null)
		{
			if (referenceUUID == "49ca7983b84fc7b46a1b1c044699932f")
			{
				return 3;
			}
			if (referenceUUID == "fda4bfbb77aa6e5438aeaaac03610150")
			{
				return 4;
			}
		}
		return 1;
	}

	/// <summary>
	/// Only the single matching item reacts to being consumed. It shows a dialog with its
	/// highlighted display name substituted for the [name] placeholder.
	/// </summary>
	public override void Consumed()
	{
		if (referenceUUID == "817aef89e46e8d7459db071c9d8b9cf3")
		{
			string itemName = GraphicsLibrary.Get().HighlightRichText_Yellow(DisplayName());
			ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText("[name] has made you very sleepy, you can now sleep in your bed until tomorrow morning.".Replace("[name]", itemName));
		}
	}

	/// <summary>
	/// The matching item keeps unit scale and no rotation. Every other item uses the inherited
	/// sizing.
	/// </summary>
	public override void SetWorldSize(MeshRenderer meshRenderer)
	{
		if (referenceUUID == "fda4bfbb77aa6e5438aeaaac03610150")
		{
			meshRenderer.transform.localScale = Vector3.one;
			meshRenderer.transform.localRotation = Quaternion.identity;
		}
		else
		{
			base.SetWorldSize(meshRenderer);
		}
	}
}
