/*
 * Describes a crafting recipe as a list of input items with amounts and one output item. IsMet and
 * HowManyCanIMake read a container's stock, and the Consume methods take the inputs out. Unlock
 * state is kept in InventoryManager's unlockedRecipes list, which Unlock creates when it is first
 * needed. UI_Draw fills a recipe panel from the same data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CraftingRecipe : OobletsItem
{
    [System.NonSerialized]
    public int sortHelper;

    public bool isBlueprint;

    [System.Serializable]
    public class ProcessorRecipeItem
    {        
        public enum ItemType
        {
            item,
            legacy_unused,
            legacy_unused2
        }
        public ItemType type;
        public CollectableItem itm;
        public int amt;

        /// <summary>
        /// Only the item type reads itm; the two legacy types return fixed text or null.
        /// </summary>
        public string VisualName()
        {
            if(type == ItemType.item)
            {
                return itm.DisplayName();
            }
            if(type == ItemType.legacy_unused)
            {
                return "any seed";
            }
            if(type == ItemType.legacy_unused2)
			{
                return "any plant";
			}
            return "";
        }

        public string Desc()
        {
            if(type == ItemType.item)
			{
                return itm.GetDescription();
			}


            if(type == ItemType.legacy_unused)
			{
                return "desc todo";
			}

            if(type == ItemType.legacy_unused2) {
                return "desc todo";
            }

            return "";
        }

        public Sprite Sprite()
        {
            if(type == ItemType.item)
			{
                return itm.Sprite;
			}

            if(type == ItemType.legacy_unused)
            {
                return null;
            }

            return null;
        }

    }

    public ProcessorRecipeItem[] inItems;
    public ProcessorRecipeItem outItem;

    public override string DisplayName(bool plural = false)
	{
        // The plural flag is ignored.
        return outItem.itm.DisplayName() + " recipe";
    }

    public void CheatGiveIngredients()
	{
        for(int i = 0; i < inItems.Length; i++)
		{
            InventoryManager.PlayerInv().Add(inItems[i].itm, inItems[i].amt);
        }
	}
    /// <summary>
    /// A null container is never met. An empty input list is always met.
    /// </summary>
    public bool IsMet(InventoryContainer c)
    {
        if(c == null)
		{
            return false;
		}

        for (int i = 0; i < inItems.Length; i++)
        {
            if (!c.HasItem(inItems[i].itm, inItems[i].amt))
                return false;
        }
        return true;
    }

    /// <summary>
    /// For each input, counts the whole batches the stock allows and returns the smallest count.
    /// For example, with inputs 2 eggs and 3 flour and a stock of 5 eggs and 10 flour, the counts
    /// are 2 and 3, so the result is 2. With no inputs, the starting value 999999 is returned.
    /// </summary>
    public int HowManyCanIMake(InventoryContainer c)
    {
        int[] howMany = new int[inItems.Length];

        for (int i = 0; i < inItems.Length; i++)
        {
            ProcessorRecipeItem pit = inItems[i];
            int howMuchDoIHave = c.HowManyOfThis(pit.itm);
            int howManyCouldBeMade = howMuchDoIHave / pit.amt;
            howMany[i] = howManyCouldBeMade;
        }

        int smallest = 999999;
        for(int i = 0; i < howMany.Length; i++)
		{
            if(howMany[i] < smallest)
			{
                smallest = howMany[i];
			}
		}
        return smallest;
    }

    public string recipeHelper;

    public int durationInTicks;
    public float craftDuration;

    public float energyCost;

    public bool autoUnlock;

    public bool isProcessorRec;

    public void ConsumeFromContainer(InventoryContainer c)
    {
        for (int i = 0; i < inItems.Length; i++)
        {
            // The full amount is taken from the one cell GetCellContainingItem returns.
            InventoryCell cell = c.GetCellContainingItem(inItems[i].itm);
            cell.ConsumeAmt(inItems[i].amt);
        }
    }

	/// <summary>
	/// Takes one unit at a time, each from the first container in list order that has it, so one
	/// input's amount can come from several containers.
	/// </summary>
	public void ConsumeFromContainers(List<InventoryContainer> containers)
	{
        for (int i = 0; i < inItems.Length; i++)
        {
            for (int j = 0; j < inItems[i].amt; j++)
            {
                CollectableItem toConsume = inItems[i].itm;
                ConsumeOneOfThisFromContainers(toConsume, containers);
            }
        }
    }

    void ConsumeOneOfThisFromContainers(CollectableItem toConsume, List<InventoryContainer> containers)
    {
        for (int i = 0; i < containers.Count; i++)
        {
            if (containers[i].HasItem(toConsume))
            {
                containers[i].ConsumeThis(toConsume);
                // Stops after one unit; if no container holds the item, that unit is skipped
                // without error.
                return;
            }
        }
    }

    public void UI_Draw(bool unlocked, Transform uiRoot)
    {
        HelperMonkey.SetText("name", uiRoot, outItem.VisualName());

        UI_List uil = uiRoot.GetComponentInChildren<UI_List>();
        // The list is resized to one row per input before the rows are filled by index.
        uil.ResizeTo(inItems.Length);

        if(outItem.type == ProcessorRecipeItem.ItemType.item)
        {
            uiRoot.GetComponentInChildren<RenderUIMesh>().Render(outItem.itm.mesh, GraphicsLibrary.Get().biggerSwatch);
        }
        

        for(int i = 0; i < inItems.Length; i++)
        {
            HelperMonkey.SetText("desc", uil.items[i].transform, inItems[i].VisualName() + " x" + inItems[i].amt);

            if(inItems[i].type == ProcessorRecipeItem.ItemType.item)
			{
                // Only real items get a sprite, drawn at size 50.
                HelperMonkey.SetSprite("sprite", uil.items[i].transform, inItems[i].itm.Sprite, 50);
			}
            
        }

    }

    public bool IsUnlocked()
    {
        if (ManagerSingleton<InventoryManager>.I().unlockedRecipes == null)            
        {
            return false;
        }

        return ManagerSingleton<InventoryManager>.I().unlockedRecipes.Contains(this);
    }

    /// <summary>
    /// Creates the list if needed. An already unlocked recipe returns early, so the alert only
    /// shows on the first unlock.
    /// </summary>
    public void Unlock(bool alert = false)
    {
        if(ManagerSingleton<InventoryManager>.I().unlockedRecipes == null)
		{
            ManagerSingleton<InventoryManager>.I().unlockedRecipes = new List<CraftingRecipe>();
		}



        if(ManagerSingleton<InventoryManager>.I().unlockedRecipes.Contains(this))
		{
            return;
		}
        ManagerSingleton<InventoryManager>.I().unlockedRecipes.Add(this);

        if(alert)
        {
            UI_QueuedAlert.NewAlert_B("Recipe for " + GraphicsLibrary.Get().HighlightRichText_Yellow(outItem.itm.DisplayName()) + " learned!", 0.1f);
        }
        
    }

    public static void DayOneAutoUnlock()
	{
        CraftingRecipe[] allRecipes = ItemLibrary.Get().allRecipes;
        for(int i = 0; i < allRecipes.Length; i++)
		{
            if(allRecipes[i].autoUnlock)
			{
                // Unlocked without alerts.
                allRecipes[i].Unlock();
			}
		}
	}

    public static void DebugGUI()
    {
        if (GUILayout.Button("Unlock all recipes"))
        {
            // Only recipes in the hotplate group are unlocked.
            var allRecipes = HelperMonkey.ArrayToList(ItemLibrary.Get().GetRecipeGroup(Items.RecipeGroup.hotplate));
            for(int i = 0; i < allRecipes.Count; i++)
			{
                allRecipes[i].Unlock();
            }
        }
    }
}
