using System;
using System.Collections.Generic;
using UnityEngine;

namespace TileStuff
{
	/// <summary>
	/// A piece placed on the tile grid (furniture in the house or shop, a coop or sprinkler on the farm): where it
	/// stands and what it holds (a chest's contents, the things on a shelf, a lamp's switch, a coop's ooblets and
	/// seeds). Using it opens what it is for.
	/// </summary>
	[Serializable]
	public class TileObject_Furniture : SaveableClass
	{
		/// <summary>
		/// The growth bonus (percent) a coop gives the crops around it, by coop level, once an ooblet works there.
		/// </summary>
		static readonly int[] oobcoopBonusByLevel = { 0, 5, 10, 20, 40, 45 };

		public PlaceableItem item;
		public SceneTag scene;
		/// <summary>
		/// The centre of the piece's footprint.
		/// </summary>
		public Vector3 position;
		/// <summary>
		/// Quarter turns about the vertical axis.
		/// </summary>
		public int rot;
		/// <summary>
		/// True while the piece stands on its tiles; a piece picked up leaves stale slots on the tiles, which then
		/// count as empty (CheckNull).
		/// </summary>
		public bool isAssignedTo;
		public InventoryContainer contents;
		public bool lampTurnedOn = true;
		public OobletStats[] oobcoop_assignedOoblets;
		public ItemLibrary.ItemAndAmount[] oobcoop_assignedSeeds;
		public int oobcoopBonus;

		[NonSerialized] public PlacedItemInteractor interactor;

		/// <summary>
		/// A container holds its size in cells; a shelf or shop display one thing per surface hook.
		/// </summary>
		public TileObject_Furniture(PlaceableItem item, SceneTag scene, Vector3 position, int rot)
		{
			this.item = item;
			this.scene = scene;
			this.position = position;
			this.rot = rot;
			int size = 0;
			if (item.IsTaggedAs(ItemTag.container))
			{
				size = item.ContainerSize();
			}
			else if (IsSurface() && item.surfaceProperties != null && item.surfaceProperties.hooks != null)
			{
				size = item.surfaceProperties.hooks.Length;
			}
			contents = new InventoryContainer(size);
		}

		public static bool CheckNull(TileObject_Furniture f)
		{
			return f == null || !f.isAssignedTo;
		}

		public bool IsSurface()
		{
			return item.IsTaggedAs(ItemTag.putStuffOnMe) || item.IsTaggedAs(ItemTag.playerShopDisplay);
		}

		public bool HasContents()
		{
			return contents != null && contents.HasStuffInside();
		}

		// ----- the world object -----

		/// <summary>
		/// Builds the piece in the scene (PlaceableItem.RenderInWorld links the interactor back here).
		/// </summary>
		public void Render()
		{
			if (interactor != null)
			{
				return;
			}
			item.RenderInWorld(position, rot, this);
		}

		public void Unrender()
		{
			if (interactor != null)
			{
				UnityEngine.Object.Destroy(interactor.gameObject);
			}
			interactor = null;
		}

		// ----- using it -----

		/// <summary>
		/// The first button opens what the piece is for (a chest, a coop, an appliance) or switches a lamp, or puts
		/// the held thing on a shelf; the second takes the last thing off a shelf. Nothing while decorating, when
		/// pieces are moved rather than used.
		/// </summary>
		public void DetermineAction(PlayerInteraction i)
		{
			if (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.furniturePlacement)
			{
				return;
			}
			if (i.btnPress == 0)
			{
				if (item.IsTaggedAs(ItemTag.container))
				{
					i.completeAction += OpenContainer;
					return;
				}
				if (item.IsTaggedAs(ItemTag.oobcoop))
				{
					i.completeAction += OpenOobcoop;
					return;
				}
				if (item.IsTaggedAs(ItemTag.processor))
				{
					i.completeAction += OpenProcessor;
					return;
				}
				if (item.IsTaggedAs(ItemTag.lamp))
				{
					i.completeAction += ToggleLamp;
					return;
				}
				if (IsSurface() && CanDisplay(i))
				{
					// PlaceableItem.DisplayItem finds this piece through the interaction's target.
					i.completeAction += item.DisplayItem;
					i.completeAction += RefreshSurface;
					if (item.IsTaggedAs(ItemTag.playerShopDisplay) && ManagerSingleton<PlayerShopManager>.I().shopIsOpen)
					{
						i.energyCost = PlayerShopLibrary.Get().restockEnergy;
					}
				}
				return;
			}
			if (i.btnPress == 1 && IsSurface() && HasContents())
			{
				i.completeAction += TakeFromSurface;
			}
		}

		bool CanDisplay(PlayerInteraction i)
		{
			if (i.hotbarItem == null || i.hotbarItem.IsEmpty() || !(i.target != null && i.target.interactor is PlacedItemInteractor))
			{
				return false;
			}
			CollectableItem held = i.hotbarItem.template;
			return held.canBeTransferedToOtherInventory && !held.IsPlaceable() && contents.CanAcceptItem(held, 1);
		}

		void OpenContainer(PlayerInteraction i)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_NewContainer>().Init(this);
		}

		/// <summary>
		/// The coop's ooblets come out to stand at its hooks while the panel is open.
		/// </summary>
		void OpenOobcoop(PlayerInteraction i)
		{
			OobCoopInteriorSystem interior = UnityEngine.Object.FindObjectOfType<OobCoopInteriorSystem>();
			if (interior == null)
			{
				interior = interactor.gameObject.AddComponent<OobCoopInteriorSystem>();
			}
			interior.coop = this;
			interior.Refresh();
			ManagerSingleton<UIManager>.I().GetPanel<UI_OobCoopUI>().Init(this);
		}

		void OpenProcessor(PlayerInteraction i)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_Processor>().Init(item.recipeGroup);
		}

		void ToggleLamp(PlayerInteraction i)
		{
			lampTurnedOn = !lampTurnedOn;
			if (interactor != null)
			{
				PlacedItemInteractor.RefreshLamp(interactor.gameObject, lampTurnedOn);
			}
		}

		void RefreshSurface(PlayerInteraction i)
		{
			if (interactor != null)
			{
				interactor.RefreshSurface();
			}
		}

		/// <summary>
		/// The last thing put on goes back to the pockets, if they have room.
		/// </summary>
		void TakeFromSurface(PlayerInteraction i)
		{
			for (int k = contents.itms.Count - 1; k >= 0; k--)
			{
				InventoryCell cell = contents.itms[k];
				if (cell.IsEmpty())
				{
					continue;
				}
				if (!InventoryManager.PlayerInv().CanAcceptItem(cell.template, 1))
				{
					StaticPickup.CantGet(i);
					return;
				}
				InventoryManager.PlayerInventoryGetItem(cell.template, false, 0, 1);
				cell.ConsumeOne();
				RefreshSurface(i);
				return;
			}
		}

		// ----- saving -----

		public int savedIndex { get; set; }
		public bool isSaved { get; set; }
		public bool isImportantInstance { get { return true; } }

		public void Save(OobSave.NewSaveManager saveManager)
		{
			new OobSave.TileStuffTileObject_Furniture_Save().Save(saveManager, this);
		}

		// ----- coops -----

		public bool NoOobletsAssigned()
		{
			if (oobcoop_assignedOoblets == null)
			{
				return true;
			}
			for (int k = 0; k < oobcoop_assignedOoblets.Length; k++)
			{
				if (oobcoop_assignedOoblets[k] != null)
				{
					return false;
				}
			}
			return true;
		}

		public bool HasSeeds()
		{
			if (oobcoop_assignedSeeds == null)
			{
				return false;
			}
			for (int k = 0; k < oobcoop_assignedSeeds.Length; k++)
			{
				if (oobcoop_assignedSeeds[k] != null && oobcoop_assignedSeeds[k].itm != null && oobcoop_assignedSeeds[k].amount > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The jobs the coop's ooblets can do (each coop level is its own item, with its own jobs).
		/// </summary>
		public List<OobletJobType> PossibleJobs()
		{
			OobletJobType[] jobs = item.PossibleJobs();
			return jobs == null ? new List<OobletJobType>() : new List<OobletJobType>(jobs);
		}

		/// <summary>
		/// Lets go of ooblets that have left the coop since, and works out the coop's growth bonus: nothing without
		/// ooblets, more with each level. applyToCropsNow gives the bonus to the crops around at once; otherwise they
		/// get it the next morning, when the tile manager hands out every coop's bonus.
		/// </summary>
		public void RefreshOobcoopBonus(bool applyToCropsNow)
		{
			if (oobcoop_assignedOoblets != null)
			{
				for (int k = 0; k < oobcoop_assignedOoblets.Length; k++)
				{
					OobletStats o = oobcoop_assignedOoblets[k];
					if (o != null && !o.AssignedToCoopOrProcessor())
					{
						oobcoop_assignedOoblets[k] = null;
					}
				}
			}
			int level = Mathf.Clamp(item.oobcoopLevel, 0, oobcoopBonusByLevel.Length - 1);
			oobcoopBonus = NoOobletsAssigned() ? 0 : oobcoopBonusByLevel[level];
			if (applyToCropsNow)
			{
				ManagerSingleton<TileManager>.I().GiveCoopBonus(this);
			}
		}
	}
}
