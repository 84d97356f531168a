using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Everything the player owns and is: the pockets and hotbar, clothes and hair, furniture and
/// decor, tokens, wishies, gummies, recipes, photos, level, xp and energy.
/// </summary>
public class InventoryManager : ManagerSingleton<InventoryManager>
{
	public InventoryContainer playerInventory;
	public InventoryContainer furnitureInventory;
	public InventoryContainer decorInventory;
	public InventoryContainer clubhouseTokenInventory;
	public InventoryCell sparklePoints;

	public List<WearableItem> clothingInventory = new List<WearableItem>();
	public List<WearableItem> wornItems = new List<WearableItem>();
	public List<OtugItem> otugs;
	public List<CollectableItem> unlockedTrinkets;
	public List<CraftingRecipe> unlockedRecipes;

	public bool newFurnitureAlert;
	public bool newClothingAlert;

	public HairMeshItem hair;
	public HairMeshItem facialHair;
	public int hairColor;
	public int facialHairColour;

	public int money;
	public int playerLevel;
	public float playerXP;
	public float currentPlayerEnergy;
	public int wateringCanLevel;
	public string playerName = "";

	public HarvestedItem.PlayerEffect[] playerEffectSlots;

	public int photoGUID;
	public List<PhotoLibraryPhoto> photoLibrary;
	public List<PhotoLibraryPhoto> photoWall;

	public int selectedItem;

	GameObject heldItemObject;
	CollectableItem heldItemTemplate;

	public string PlayerName
	{
		get { return playerName; }
		set { playerName = value; }
	}

	public int PlayerLevel
	{
		get { return playerLevel; }
		set { playerLevel = value; }
	}

	protected override void Init()
	{
		// The serializer leaves a blank container here (never null): the pockets are made unless a save gave them.
		if (playerInventory == null || !playerInventory.isPlayerInventory)
		{
			playerInventory = new InventoryContainer(0, true);
		}
		// The journal's inventory page counts the tokens in this purse from the start.
		if (clubhouseTokenInventory == null)
		{
			clubhouseTokenInventory = new InventoryContainer();
		}
		RefreshInventorySize();
		if (playerEffectSlots == null || playerEffectSlots.Length == 0)
		{
			playerEffectSlots = new HarvestedItem.PlayerEffect[Enum.GetValues(typeof(HarvestedItem.ItemConsumeEffect)).Length];
		}
	}

	/// <summary>
	/// The effect of that kind that something eaten has on the player now, or null.
	/// </summary>
	public HarvestedItem.PlayerEffect ActiveEffect(HarvestedItem.ItemConsumeEffect kind)
	{
		HarvestedItem.PlayerEffect e = playerEffectSlots[(int)kind];
		return e == null || e.IsNull() ? null : e;
	}

	public static InventoryContainer PlayerInv()
	{
		return I().playerInventory;
	}

	/// <summary>
	/// Gives the player amt of item, looking for an empty pocket from startSlot on; what does not
	/// fit is dropped at the player's feet.
	/// </summary>
	public static void PlayerInventoryGetItem(CollectableItem item, bool logCollection, int startSlot, int amt)
	{
		if (item == null)
		{
			return;
		}
		if (!PlayerInv().Add(item, amt, logCollection, startSlot))
		{
			I().Drop(item, amt);
		}
	}

	/// <summary>
	/// The pockets are the hotbar plus, while any bag is worn, what the biggest backpack owned adds.
	/// </summary>
	public void RefreshInventorySize()
	{
		playerInventory.Resize(NumberLibrary.PlayerCharacterProperties.HotbarSize() + (WornBackpack() == null ? 0 : GetLargestBackpackSize()));
	}

	public static int GetLargestBackpackSize()
	{
		int largest = 0;
		foreach (WearableItem w in I().OwnedClothes())
		{
			if (w != null && w.IsBackpack() && w.wearableProperties.increasesInventorySize > largest)
			{
				largest = w.wearableProperties.increasesInventorySize;
			}
		}
		return largest;
	}

	List<WearableItem> OwnedClothes()
	{
		List<WearableItem> owned = new List<WearableItem>(clothingInventory);
		foreach (WearableItem w in wornItems)
		{
			if (!owned.Contains(w))
			{
				owned.Add(w);
			}
		}
		return owned;
	}

	// ----- hotbar and the held item -----

	public InventoryCell SelectedHotbarItem()
	{
		return playerInventory.GetContents(selectedItem);
	}

	public void SelectHotbarItem(int i)
	{
		int size = NumberLibrary.PlayerCharacterProperties.HotbarSize();
		if (i < 0 || i >= size)
		{
			return;
		}
		selectedItem = i;
		RefreshHeldItem(SelectedHotbarItem());
	}

	/// <summary>
	/// Steps the selection along the hotbar, wrapping at both ends.
	/// </summary>
	public void HotbarItemIncrement(int by)
	{
		int size = NumberLibrary.PlayerCharacterProperties.HotbarSize();
		if (size <= 0)
		{
			return;
		}
		SelectHotbarItem(((selectedItem + by) % size + size) % size);
	}

	/// <summary>
	/// Puts the held cell's item in the player's hand; the one held before is let go (a balloon
	/// floats off) or removed. Every change of the pockets or of the selection comes here, so the
	/// hotbar is redrawn here.
	/// </summary>
	public void RefreshHeldItem(InventoryCell held)
	{
		UI_HotBar.RefreshIfInstanced();
		CollectableItem template = held == null || held.IsEmpty() ? null : held.template;
		if (template == heldItemTemplate && (heldItemObject != null || template == null))
		{
			return;
		}
		if (heldItemObject != null)
		{
			if (heldItemTemplate != null && heldItemTemplate.IsTaggedAs(ItemTag.balloon))
			{
				heldItemTemplate.ReleaseHeldItem(heldItemObject);
			}
			else
			{
				Destroy(heldItemObject);
			}
		}
		heldItemObject = null;
		heldItemTemplate = template;
		if (template == null || template.mesh == null || !Player.HasInstance)
		{
			return;
		}
		heldItemObject = HelperMonkey.MakeMesh(template.mesh);
		heldItemObject.transform.SetParent(Player.instance.hand, false);
		HoldableItemProperties holdable = template.Holdable;
		if (holdable != null)
		{
			heldItemObject.transform.localPosition = holdable.pos;
			heldItemObject.transform.localRotation = Quaternion.Euler(holdable.rot);
			heldItemObject.transform.localScale = Vector3.one * holdable.scale;
		}
	}

	// ----- moving items -----

	/// <summary>
	/// Moves the contents of from into to, leaving from empty.
	/// </summary>
	public void TransferContents(InventoryCell from, InventoryCell to)
	{
		if (from == null || to == null || from == to)
		{
			return;
		}
		to.template = from.template;
		to.amt = from.amt;
		from.FullyDeplete();
		RefreshHeldItem(SelectedHotbarItem());
	}

	public void DropItem(InventoryCell cell)
	{
		if (cell == null || cell.IsEmpty())
		{
			return;
		}
		Drop(cell.template, cell.amt);
		cell.FullyDeplete();
		RefreshHeldItem(SelectedHotbarItem());
	}

	void Drop(CollectableItem item, int amt)
	{
		Vector3 at = Player.HasInstance ? Player.instance.transform.position + Player.instance.transform.forward + Vector3.up * 0.5f : Vector3.zero;
		PickupSpawner.I().ItemExplosion_New(item, amt, at);
	}

	public void DeleteItem(InventoryCell cell)
	{
		if (cell == null || cell.IsEmpty() || !cell.template.canBeDeleted)
		{
			return;
		}
		cell.FullyDeplete();
		RefreshHeldItem(SelectedHotbarItem());
	}

	/// <summary>
	/// Where an item that does not go into the pockets is kept.
	/// </summary>
	public void SendElsewhere(CollectableItem item, int amt)
	{
		ItemLibrary lib = ItemLibrary.Get();
		if (item == lib.gummy)
		{
			money += amt;
		}
		else if (item == lib.zowie)
		{
			if (sparklePoints == null || sparklePoints.IsEmpty())
			{
				sparklePoints = new InventoryCell(item, 0);
			}
			sparklePoints.AddAmount(amt);
		}
		else if (lib.IsClubhouseToken(item))
		{
			if (clubhouseTokenInventory == null)
			{
				clubhouseTokenInventory = new InventoryContainer();
			}
			clubhouseTokenInventory.Add(item, amt, false);
		}
		else if (item is WearableItem)
		{
			SendToClothingInventory(item as WearableItem);
		}
		else if (item is DecorativeItem)
		{
			SendToDecorInventory(item, amt);
		}
		else
		{
			SendToFurnitureInventory(item, amt);
		}
	}

	/// <summary>
	/// Makes sure the furniture inventory exists and adds amt of item to it (nothing for null).
	/// </summary>
	public void SendToFurnitureInventory(CollectableItem item, int amt = 1)
	{
		if (furnitureInventory == null)
		{
			furnitureInventory = new InventoryContainer();
		}
		if (item != null)
		{
			furnitureInventory.Add(item, amt, false);
		}
	}

	public void SendToDecorInventory(CollectableItem item, int amt = 1)
	{
		if (decorInventory == null)
		{
			decorInventory = new InventoryContainer();
		}
		if (item != null)
		{
			decorInventory.Add(item, amt, false);
		}
	}

	// ----- clothes -----

	/// <summary>
	/// The wardrobe holds every piece owned, the worn ones too.
	/// </summary>
	public void SendToClothingInventory(WearableItem item)
	{
		if (item != null && !clothingInventory.Contains(item))
		{
			clothingInventory.Add(item);
		}
	}

	/// <summary>
	/// Wears a piece, taking off what it replaces: the same kind, and for a full outfit the
	/// bottoms (or the outfit, for bottoms). False if it is already worn.
	/// </summary>
	public bool WearItem(WearableItem wi)
	{
		if (wi == null || wornItems.Contains(wi))
		{
			return false;
		}
		SendToClothingInventory(wi);
		for (int i = wornItems.Count - 1; i >= 0; i--)
		{
			WearableItem worn = wornItems[i];
			bool sameKind = worn.wearableProperties.wearableType == wi.wearableProperties.wearableType;
			bool outfitClash = (wi.IsOutfit() && worn.IsPants()) || (wi.IsPants() && worn.IsOutfit());
			if (sameKind || outfitClash)
			{
				UnWearItem(worn);
			}
		}
		wornItems.Add(wi);
		wi.wearableProperties.OnWear();
		if (wi.IsBackpack())
		{
			RefreshInventorySize();
		}
		return true;
	}

	public void UnWearItem(WearableItem itm)
	{
		if (!wornItems.Remove(itm))
		{
			return;
		}
		SendToClothingInventory(itm);
		itm.wearableProperties.OnUnWear();
		if (itm.IsBackpack())
		{
			RefreshInventorySize();
		}
	}

	public WearableItem WornBackpack()
	{
		foreach (WearableItem w in wornItems)
		{
			if (w != null && w.IsBackpack())
			{
				return w;
			}
		}
		return null;
	}

	// ----- money, energy, recipes -----

	/// <summary>
	/// Pays amt in the currency: gummies from the purse, clubhouse tokens from the token purse,
	/// the other currencies from the pockets.
	/// </summary>
	public void DepleteMoney(int amt, PurchaseHook.Currency currency = PurchaseHook.Currency.gummies)
	{
		if (currency == PurchaseHook.Currency.gummies)
		{
			money = Mathf.Max(0, money - amt);
			return;
		}
		CollectableItem token = ItemLibrary.Get().CurrencyToToken(currency);
		if (ItemLibrary.Get().IsClubhouseToken(token))
		{
			if (clubhouseTokenInventory != null)
			{
				clubhouseTokenInventory.ConsumeThis(token, amt);
			}
			return;
		}
		playerInventory.ConsumeThis(token, amt);
	}

	public void SetEnergyByDelta(float delta)
	{
		currentPlayerEnergy = Mathf.Clamp(currentPlayerEnergy + delta, 0f, NumberLibrary.PlayerEnergySize(true));
	}

	/// <summary>
	/// A recipe that is neither learned nor learned on day one, picked at random; null when every
	/// one is known.
	/// </summary>
	public CraftingRecipe GetUnlearnedPartialRecipe()
	{
		List<CraftingRecipe> unlearned = new List<CraftingRecipe>();
		foreach (CraftingRecipe r in ItemLibrary.Get().allRecipes)
		{
			if (r != null && !r.autoUnlock && !r.IsUnlocked() && !r.legacyUnusedAsset)
			{
				unlearned.Add(r);
			}
		}
		if (unlearned.Count == 0)
		{
			return null;
		}
		return unlearned[UnityEngine.Random.Range(0, unlearned.Count)];
	}

	// ----- photos -----

	static string PhotoFolder()
	{
		return Path.Combine(Application.persistentDataPath, "Photos");
	}

	/// <summary>
	/// Writes the photo, its optional download copy and its thumbnail as PNG files and adds it to
	/// the library.
	/// </summary>
	public void SavePhoto(Texture2D full, Texture2D downloadable, Texture2D thumb, string uuid)
	{
		Directory.CreateDirectory(PhotoFolder());
		File.WriteAllBytes(PhotoLibraryPhoto.FilePath(uuid, ""), ImageConversion.EncodeToPNG(full));
		if (downloadable != null)
		{
			File.WriteAllBytes(PhotoLibraryPhoto.FilePath(uuid, "_download"), ImageConversion.EncodeToPNG(downloadable));
		}
		File.WriteAllBytes(PhotoLibraryPhoto.FilePath(uuid, "_thumb"), ImageConversion.EncodeToPNG(thumb));
		if (photoLibrary == null)
		{
			photoLibrary = new List<PhotoLibraryPhoto>();
		}
		PhotoLibraryPhoto p = new PhotoLibraryPhoto();
		p.photoUUID = uuid;
		photoLibrary.Add(p);
	}

	/// <summary>
	/// Removes the photo from the library and the wall and deletes its files.
	/// </summary>
	public void DeletePhoto(PhotoLibraryPhoto photo)
	{
		if (photo == null)
		{
			return;
		}
		if (photoLibrary != null)
		{
			photoLibrary.Remove(photo);
		}
		if (photoWall != null)
		{
			for (int i = 0; i < photoWall.Count; i++)
			{
				if (photoWall[i] == photo)
				{
					photoWall[i] = null;
				}
			}
		}
		if (!photo.baked)
		{
			foreach (string suffix in new string[] { "", "_download", "_thumb" })
			{
				string path = PhotoLibraryPhoto.FilePath(photo.photoUUID, suffix);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
		}
	}

	/// <summary>
	/// A photo of the photo booth: taken by the player (PNG files under the save folder) or baked
	/// into the game (textures under Resources/BakedPhotos).
	/// </summary>
	[Serializable]
	public class PhotoLibraryPhoto
	{
		public string photoUUID;
		public bool baked;

		public static string FilePath(string uuid, string suffix)
		{
			return Path.Combine(PhotoFolder(), uuid + suffix + ".png");
		}

		public bool IsNull()
		{
			return string.IsNullOrEmpty(photoUUID);
		}

		Texture2D Load(string suffix)
		{
			if (baked)
			{
				return Resources.Load<Texture2D>("BakedPhotos/" + photoUUID);
			}
			string path = FilePath(photoUUID, suffix);
			if (!File.Exists(path))
			{
				return null;
			}
			Texture2D tex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
			ImageConversion.LoadImage(tex, File.ReadAllBytes(path));
			return tex;
		}

		public Texture2D Thumb()
		{
			return Load("_thumb");
		}

		public void LoadFullImage(Action<Texture2D> done)
		{
			done(Load(""));
		}

		/// <summary>
		/// The download copy, or the full photo when none was kept.
		/// </summary>
		public void LoadDownloadableImage(Action<Texture2D> done)
		{
			Texture2D tex = baked ? null : Load("_download");
			done(tex != null ? tex : Load(""));
		}

		/// <summary>
		/// The photos of the library; without includeOnWall, only those not hung on the wall.
		/// </summary>
		public static List<PhotoLibraryPhoto> GetAll(bool includeOnWall)
		{
			List<PhotoLibraryPhoto> all = new List<PhotoLibraryPhoto>();
			InventoryManager im = I();
			if (im.photoLibrary == null)
			{
				return all;
			}
			foreach (PhotoLibraryPhoto p in im.photoLibrary)
			{
				if (p == null || p.IsNull())
				{
					continue;
				}
				if (!includeOnWall && im.photoWall != null && im.photoWall.Contains(p))
				{
					continue;
				}
				all.Add(p);
			}
			return all;
		}
	}
}
