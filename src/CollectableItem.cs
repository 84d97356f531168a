/*
 * Holds the data for a collectable item (prices, meshes, wearable and holdable settings, tags) and
 * turns it into prices, scene objects and descriptions. Price and FloatPrice scale the cost from
 * ItemCostLibrary by a percentage, and MerchantPrice, BuyPrice, OobnetPrice and GotsaplopPrice
 * each work out their result through one of them. Tag checks read a bool array built lazily from
 * tags and indexed by the ItemTag value, so each check after the first is one array read. Drawing
 * helpers build a GameObject from the prefab or mesh and scale it from its bounds. Nested types
 * describe the meshes a wearable attaches and how wearing it changes the player's skin textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class CollectableItem : OobletsItem
{
    public bool canBeDeleted = true;
    public bool canBeTransferedToOtherInventory = true;
    public float basePrice;

    [System.Serializable]
    public class AltCostEntry
	{
        public PurchaseHook.Currency currencyType;
        public float cost;
	}

    public AltCostEntry[] otherCurrencyCosts;




    public HoldableItemProperties holdableItemProperties;

    public Mesh forSaleMesh;
    public Mesh uiMesh;
    public bool uiMeshCenterPivot;
    public Mesh[] wildMeshes;
    public bool excludeFromItemLibrary;


    /// <summary>
    /// Used by SetWorldSize as a final factor on the size it gets from the renderer's bounds.
    /// </summary>
    public float worldSizeMultiplier = 1f;
    /// <summary>
    /// Used by DrawOnSurface as a factor on the 0.35-unit target size for the item's largest side.
    /// </summary>
    public float shelfSizeMultiplier = 1f;
    public float uiMultiplier_sparkleSpend = 1f;
    public int slurryValue = 3;

    /// <summary>
    /// Read into the tag cache on the first tag check; changes made to this array later are not
    /// seen by IsTaggedAs.
    /// </summary>
    public ItemTag[] tags;

    [System.Serializable]
    public class WearableMesh
	{
		public WearableHook hook;
		public Mesh mesh;
		public GameObject prefab_alt;
		public bool keepMaterial;
        public Vector3 pos;
        public Vector3 rot;
        public Vector3 scale;

        /// <summary>
        /// Prefers the mesh; prefab_alt is returned only when mesh is null, and both may be null.
        /// </summary>
        public Object Attachable()
		{
			if(mesh != null)
			{
				return mesh;
			}
			return prefab_alt;
		}

        internal GameObject CreateAttachable()
        {
            Object attachable = Attachable();
            if(attachable == null)
			{
                return null;
			}

            // The as-cast gives null for a Mesh, so this branch only handles prefabs.
            if((attachable as GameObject) != null)
			{
                GameObject prefab = GameObject.Instantiate<GameObject>(attachable as GameObject);
                // Copies the prefab's name so the instance does not carry the "(Clone)" suffix
                // Unity adds on Instantiate.
                prefab.name = attachable.name;
                return prefab;
			}

            // Any non-GameObject attachable is treated as a Mesh and built with the biggerSwatch
            // material.
            return HelperMonkey.MakeMesh_CustomMaterial(attachable as Mesh, GraphicsLibrary.Get().biggerSwatch);
        }
    }

    [System.Serializable]
    public class WearableProperties
    {
        public int increasesInventorySize;
        public WearableType wearableType;
        [Tooltip("Offsets the character vertically so character doesn't clip through the ground. !Only works for wearableType.boots!")]
        public float verticalOffset;
        public CollectableItem.WearableMesh[] wearableMeshes;
        public string skin;
        public Texture2D skinTexture;
        public Texture2D secondarySkinTextureIfApplicable;
        public bool hideLowerBody;
        public bool addTextureRegardless;
        public MoveMode moveMode;
        public CustomWearableBehaviourTag behaviourTag;
        public FullbodyOverride fullBodyOverride;

        public bool UseVerticalOffset()
		{
            // Only boots use verticalOffset, as the tooltip above states.
            return wearableType == WearableType.boots;
		}

        public CollectableItem.WearableMesh[] GetWearableMeshes(string uuid, bool forMannequin)
        {
            // The scene check decides which of two mesh entries the first two special uuids get,
            // so those items need at least two entries in wearableMeshes.
            bool atFarmOrHouse = ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerFarm || ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.playerHouse;
            switch(uuid)
			{
                case "33c9944cefcbc53498f98d0faecc7dea":
                    return new CollectableItem.WearableMesh[] { atFarmOrHouse ? wearableMeshes[1] : wearableMeshes[0] };

                case "bd1e00a52ae7d5249b73fdab1eef3bb9":
                    return new CollectableItem.WearableMesh[] { atFarmOrHouse ? wearableMeshes[1] : wearableMeshes[0] };

                // For this uuid the meshes are shown only on a mannequin; when worn, an empty
                // array is returned.
                case "438d6282ac14f874a88110451ef43ae3":
                    if(forMannequin) 
                        return wearableMeshes;
                    else
                        return new CollectableItem.WearableMesh[] { };
            }
			return wearableMeshes;
        }

        /// <summary>
        /// Edits the caller's texture list in place. Gloopy replaces the whole list with the
        /// undressed texture and the two skin textures and returns true. Zombie swaps the first
        /// entry for a library skin, so the list must not be empty. Any other value appends
        /// skinTexture. Only the Gloopy case returns true.
        /// </summary>
        internal bool AddSkinTextures(List<Texture2D> textures)
        {
            switch (fullBodyOverride)
            {
                case FullbodyOverride.Gloopy:
                    textures.Clear();
                    textures.Add(PlayerCreator.GetUndressedTexture());
                    textures.Add(skinTexture);
                    textures.Add(secondarySkinTextureIfApplicable);
                    return true;

                case FullbodyOverride.Zombie:
                    textures.RemoveAt(0);
                    textures.Insert(0, ItemLibrary.Get().playerSkins[6].texture);
                    return false;

                default:                    
                    textures.Add(skinTexture);
                    return false;
            }
        }

        /// <summary>
        /// Gloopy forces fixed upper and lower clothing names and returns true; every other value
        /// passes the inputs through unchanged and returns false.
        /// </summary>
        internal bool DoOverrideSkin(out string out_upper, out string out_lower, string in_upper, string in_lower)
        {
            if(fullBodyOverride == FullbodyOverride.Gloopy)
            {
                out_upper = "longSleevedSweater";
                out_lower = "underShorts";
                return true;
            }
            out_upper = in_upper;
            out_lower = in_lower;
            return false;
        }

        public void OnWear()
        {            

            // global:: is needed because the nested CollectableItem.WearableMesh class would
            // otherwise hide the top-level WearableMesh type.
            global::WearableMesh.Refresh();
        }

        public void OnUnWear()
        {
            
            global::WearableMesh.Refresh();
        }

        public enum FullbodyOverride
        {
            None,
            Gloopy,
            Zombie
        }



        public enum CustomWearableBehaviourTag
        {            
            none,
            lantern,
            binocculars,
            pantsabearCostume,
            gloopyLongLegs,
            coldWeatherCoat,
            sillyArms,
            babbify
        }
    }

    /// <summary>
    /// Not serialized, so it is rebuilt after load on the first tag check.
    /// </summary>
    [System.NonSerialized] private bool[] mIsTaggedAs;

    [System.NonSerialized] public CraftingRecipe cachedProcessorRecipe;

    /// <summary>
    /// Builds one flag per ItemTag value and sets the flag at each tag's int value. This assumes
    /// ItemTag values run from 0 to the count minus 1. Callers check tags for null first, because
    /// the loop reads tags.Length.
    /// </summary>
    private bool[] isTaggedAs
    {
        get
        {
            if (mIsTaggedAs == null || mIsTaggedAs.Length == 0)
            {
                if (tagEnumCount == 0)
                {
                    tagEnumCount = System.Enum.GetValues(typeof(ItemTag)).Length;
                }

                mIsTaggedAs = new bool[tagEnumCount];
                for (int i = 0; i < tags.Length; i++)
                {
                    mIsTaggedAs[(int)tags[i]] = true;
                }
            }
            return mIsTaggedAs;
        }
    }

    /// <summary>
    /// Shared by all items and computed once from the ItemTag enum.
    /// </summary>
    private static int tagEnumCount;

    public static TextObject containerDesc;
    public static TextObject energyDesc;
    public static TextObject runDesc;
    public static TextObject oobcoopDesc;

    /// <summary>
    /// The static text objects stay null until this runs; the first three carry a {0} placeholder
    /// for a number.
    /// </summary>
    internal static void CollectableItemLocalizeStrings() {
        containerDesc = TextObject.Create("UI_General/containerDesc", "A container for {0} items.", "");
        energyDesc = TextObject.Create("UI_General/energyDesc", "Contains {0} energy.", "");
        runDesc = TextObject.Create("UI_General/runDesc", "Increases run speed by {0}.", "");
        oobcoopDesc = TextObject.Create("UI_General/oobcoopDesc", "A place for ooblets to hang out and help maintain your farm. Ooblets will perform tasks and speed up growth of your crops!", "");
    }

    public virtual void SetWorldSize(MeshRenderer meshRenderer)
    {
        // Renderer bounds are in world space, so the current scale affects the result. For
        // example, a bounds diagonal of 4 gives a scale of 0.25, then times worldSizeMultiplier.
        float size = 1f / meshRenderer.bounds.size.magnitude;
        meshRenderer.transform.localScale = Vector3.one * size * worldSizeMultiplier;
    }

    public HandyProperties handyProperties;

    public List<MerchantData.MerchantSellType> sellTypes;

    public bool canBeCrafted;
    public bool canBeGrown;

    public PurchaseDisplayType displayType;
    public bool flipDisplay;
    public bool doesntGoInInventory;

    public OverallTag overallTag;

    public GameObject prefabIfApplicable;

    public virtual void OnBuy()
	{

	}

    public virtual Transform DrawOnSurface(bool inUI, int rot, int index)
    {
        // A prefab, if set, wins over the mesh; otherwise the mesh is built with the replacement
        // texture when useReplacementTexture is set.
        GameObject instanced = prefabIfApplicable == null ? useReplacementTexture ? HelperMonkey.MakeMesh(mesh, GetTexture(), null) : HelperMonkey.MakeMesh(mesh) : GameObject.Instantiate(prefabIfApplicable);
        
        if (inUI)
        {
            // Layer 5 is Unity's built-in UI layer.
            instanced.layer = 5;
        }

        MeshRenderer thisRenderer;
        if (instanced.GetComponent<MeshRenderer>() == null)
        {
            thisRenderer = instanced.GetComponentInChildren<MeshRenderer>();
        }
        else
        {
            thisRenderer = instanced.GetComponent<MeshRenderer>();
        }
        
        // For this one item, every behaviour and the NavMeshAgent on the instance are turned off
        // so the display copy stays still; the instance must have a NavMeshAgent.
        if(referenceUUID == "edf9c1bff94e07249b124ee81a10fee5")
		{
            var behaviors = instanced.GetComponents<MonoBehaviour>();
            foreach (var item in behaviors)
            {
                item.enabled = false;
            }
            instanced.GetComponent<NavMeshAgent>().enabled = false;
        }
       

        Bounds meshBounds = thisRenderer.bounds;
        float largestSide = HelperMonkey.BiggestNumber(meshBounds.size.x, meshBounds.size.y, meshBounds.size.z);

        // Wraps the instance in a parent named after index. Placing the parent at the bottom
        // centre of the bounds before parenting, then moving it to the origin, sets the object's
        // base on the surface point.
        Transform fix = new GameObject(index.ToString()).transform;

        fix.position = new Vector3(meshBounds.center.x, meshBounds.center.y - (meshBounds.size.y * 0.5f), meshBounds.center.z);

        instanced.transform.parent = fix;
        fix.position = Vector3.zero;

        // Scales so the largest side becomes 0.35 units times shelfSizeMultiplier. For example, a
        // largest side of 2 gives 0.175.
        fix.localScale = Vector3.one * .35f * shelfSizeMultiplier * (1 / largestSide);
        // rot counts quarter turns: 1 gives 90 degrees and 3 gives 270.
        instanced.transform.localRotation = Quaternion.Euler(0, rot * 90, 0);

        return fix;
    }

    public SeedItem AsSeed()
	{
        return this as SeedItem;
    }

 

    public virtual GameObject CreateForSaleMesh(int quantity)
    {     
        if(forSaleMesh == null)
		{
            // With no forSaleMesh, a green sphere of size 0.5 is shown instead; quantity is not
            // used here.
            return HelperMonkey.DrawSphere(Vector3.zero, Color.green, 0.5f);
        }
        else
		{
            return HelperMonkey.MakeMesh(forSaleMesh);
        }        
    }

    public override Mesh GetUIMesh(bool center = false)
    {
        if (center)
        {
            // Centres a copy of the mesh, so the shared mesh asset keeps its original pivot.
            Mesh centeredMesh = Instantiate(GetUIMesh());
            CenterObjectPivot(centeredMesh);
            return centeredMesh;
        }

        // Fallback order is uiMesh, then mesh, then the library's gummies mesh.
        if (uiMesh != null)
        {
            return uiMesh;
        }

        if (mesh != null)
        {
            return mesh;
        }

        return GraphicsLibrary.Get().gummiesMesh;
    }

    public override float GetSparkleSpendMultiplier()
    {
        return uiMultiplier_sparkleSpend;
    }

    public override bool PreciousOrRare()
    {
        return IsTaggedAs(ItemTag.preciousOrRare);
    }

    /// <summary>
    /// Moves every vertex by minus the bounds centre, so the centre lands at the origin, and
    /// returns that shift. Reading mesh.vertices gives a copy, so the array must be written back.
    /// Example: centre (0,1,0) moves a vertex at (0,2,0) to (0,1,0).
    /// </summary>
    public static Vector3 CenterObjectPivot(Mesh mesh)
    {
        var verts = mesh.vertices;
        var offset = mesh.bounds.center;
        for (var i = 0; i < verts.Length; i++)
        {
            verts[i] = verts[i] - offset;
        }
        mesh.vertices = verts;
        return offset;
    }

	/// <summary>
	/// percentMultiplier is in percent, so 100 is full cost. For example, a cost of 37 at 150 gives
	/// 55.5, floored to 55.
	/// </summary>
	public int Price(int percentMultiplier = 100, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
        float percentageModified = percentMultiplier * 0.01f;
        return Mathf.FloorToInt(ItemCostLibrary.GetItemCost(this, wantedCurrency) * percentageModified);
    }

    /// <summary>
    /// Same scaling as Price but without flooring.
    /// </summary>
    public float FloatPrice(float percent, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
	{
        float percentageModified = percent * 0.01f;
        return ItemCostLibrary.GetItemCost(this, wantedCurrency) * percentageModified;
    }

    public virtual int MerchantPrice(PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
    {
        return Price(100, wantedCurrency);
    }

    /// <summary>
    /// The normal buy price is double the cost and the discounted one is the plain cost. Items
    /// tagged dontDoublePriceToBuy pay the cost, or half of it when discounted. For a cost of 10:
    /// 20 or 10 normally, 10 or 5 when tagged.
    /// </summary>
    public virtual int BuyPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
    {
        if(IsTaggedAs(ItemTag.dontDoublePriceToBuy))
		{
            return Price(discounted ? 50 : 100, wantedCurrency);
        }

        return Price(discounted ? 100 : 200, wantedCurrency);
    }

    public virtual int OobnetPrice(bool discounted = false, PurchaseHook.Currency wantedCurrency = PurchaseHook.Currency.gummies)
    {
        return BuyPrice(discounted, wantedCurrency);
    }

    /// <summary>
    /// level indexes the tier percentage table for Plennys or Plennys Plus; a level past the end of
    /// the table logs an error and gives 0.
    /// </summary>
    public float GotsaplopPrice(int level, bool isPlentyPlus = false)
	{
        if(!isPlentyPlus)
		{
            if (QuestLibrary.Get().plennysTierPrecentages.Length <= level)
            {
                Debug.LogError("Quest Library doesn't have entry for Plennys teir " + level);
                return 0;
            }

            return FloatPrice(QuestLibrary.Get().plennysTierPrecentages[level]);
        }
        else
		{
            if (QuestLibrary.Get().plennysPlusTierPrecentages.Length <= level)
            {
                Debug.LogError("Quest Library doesn't have entry for Plennys Plus teir " + level);
                return 0;
            }

            return FloatPrice(QuestLibrary.Get().plennysPlusTierPrecentages[level]);
        }        
    }

    public bool IsGiftable()
    {
        // An exact type match, so subclasses of HarvestedItem return false.
        if(GetType() == typeof(HarvestedItem))
		{
            return true;
        }
        return false;
	}

    public virtual bool IsShoes()
	{
        return false;
	}

    public bool IsTaggedAs(ItemTag tag)
    {
        if (tags == null)
            return false;

        // Indexes the cached flag array by the tag's int value.
        return isTaggedAs[((int)tag)];
    }

    public bool IsTaggedAs_DontCache(ItemTag tag)
    {
        // Uses the same cached lookup as IsTaggedAs.
        return IsTaggedAs(tag);
    }

    /// <summary>
    /// Returns true if any one of the search tags is set; an empty search array returns false.
    /// </summary>
    public bool IsTaggedAs(ItemTag[] searchTags)
    {
        if (tags == null)
            return false;

        for(int i = 0; i < searchTags.Length; i++)
        {
            if (isTaggedAs[((int)searchTags[i])])
                return true;
        }
        
        return false;
    }

    public bool IsPlaceable()
	{
        // An exact type match, as in IsGiftable.
        return GetType() == typeof(PlaceableItem);
	}

    public virtual Mesh GetWildMesh()
	{
        if(wildMeshes == null || wildMeshes.Length == 0)
		{
            return mesh;
		}

        // Random.Range with ints leaves out the upper bound, so any wild mesh can be picked.
        return wildMeshes[Random.Range(0, wildMeshes.Length)];
	}

    public virtual void SpecialMeshRender(GameObject renderedMesh)
	{
		
	}

    public virtual void DetermineAction(PlayerInteraction i)
	{
        // A btnPress of 1 adds no action.
        if (i.btnPress == 1)
            return;

        if (name == "musicalInstrument")
		{
            // Toot is added only for an item asset named "musicalInstrument".
            i.completeAction += Toot;
		}
	}

    public void Toot(PlayerInteraction i)
	{
        // Uses the template of the interaction's hotbar item rather than this object.
        CollectableItem instrument = i.hotbarItem.template;
		Player.instance.Toot(instrument);
	}

    public override string GetDescription(bool appendDetails = true)
    {
        if (overallTag == OverallTag.trinket)
            return "";

        // Trinkets return an empty description above. The "[int]" placeholder is replaced with
        // integerProperty in colour. For example, 5 becomes "<color=#6e67ff>5</color>".
        string desc = Highlight(description_obj);

        string powerText = "<color=#6e67ff>" + handyProperties.integerProperty.ToString() + "</color>";

        desc = desc.Replace("[int]", powerText);
        return desc;
    }

    public static string Highlight(string src)
    {
        return GraphicsLibrary.Highlight(src);
    }

    public virtual int WildQuantity()
	{
        return 1;
	}

	public virtual void Consumed()
	{

	}

    internal void ReleaseHeldItem(GameObject instanced)
    {
        // Only balloon-tagged items react. Others stay where they are.
        if (IsTaggedAs(ItemTag.balloon))
        {
            HelperMonkey.I().StartCoroutine(ReleaseBalloon(instanced));
        }   
    }

    /// <summary>
    /// Unparents the object and raises it 1.2 units per second until its y reaches 100, then
    /// destroys it. Starting at y 10, this takes 75 seconds.
    /// </summary>
    IEnumerator ReleaseBalloon(GameObject instanced)
    {
        instanced.transform.parent = null;
		while(instanced.transform.position.y < 100)
		{
            instanced.transform.position += Vector3.up * Time.deltaTime * 1.2f;
            yield return null;
        }
        Destroy(instanced);
    }

    public virtual HoldableItemProperties Holdable
    {
        get
        {
            return holdableItemProperties;
        }
    }

    [System.Serializable]
    public class HandyProperties
	{
        public int integerProperty;
        public string stringProperty;
    }

    public CraftingRecipe GetRecipe(CraftingRecipe[] allRecipes)
	{
        // Returns the first recipe whose output item is this item.
        foreach (var recipe in allRecipes)
        {
            if (recipe.outItem.itm == this)
			{
                return recipe;
			}
        }
        Debug.LogWarning("couldn't find recipe for this item " + name);
        return null;
	}
    public CraftingRecipe GetRecipe()
	{
        return GetRecipe(ItemLibrary.Get().allRecipes);
	}

    internal static string OverallTagString(OverallTag tag)
	{
        // Picks English default text for the localization entry. Unlisted tags use the enum name,
        // and none and unused use an empty string. The key is always built from the enum name.
        string primaryTagText = "";

        switch (tag)
        {
            case OverallTag.genericSeed:
                primaryTagText = "seed";
                break;
            case OverallTag.oobletAccessory:
                primaryTagText = "ooblet accessory";
                break;
            case OverallTag.oobletSeed:
                primaryTagText = "ooblet seed";
                break;
            case OverallTag.rawFood:
                primaryTagText = "raw food";
                break;
            case OverallTag.unused:
            case OverallTag.none:
                primaryTagText = "";
                break;
            default:
                primaryTagText = tag.ToString();
                break;
        }

        TextObject primaryTagText_obj = TextObject.Create("UI_General/OverallTag_" + tag.ToString(), primaryTagText, "");
        return primaryTagText_obj.ToString();
    }

    /// <summary>
    /// True if the asset is flagged legacy or tagged legacyItem or WIP.
    /// </summary>
    public bool LegacyOrWip()
	{
        if (legacyUnusedAsset) return true;

        if (IsTaggedAs(ItemTag.legacyItem)) return true;
        if (IsTaggedAs(ItemTag.WIP)) return true;

        return false;
    }

    public virtual bool DisplayNameIsPlayerFacing()
	{
        if(LegacyOrWip())
		{
            return false;
		}

        return true;
	}
}
