/*
 * Opens the furniture and decor editor, with a furniture tab and a decor tab (wallpaper, flooring
 * and paint), over the player's inventories. Init pulls items into the furniture and decor
 * inventories, filters them into per-category cell lists, wires the list callbacks and calls
 * Refresh. Refresh decides which categories suit the current scene, shows each list or its empty
 * message, and fills the lists, which then call back into the Render methods. Submitting a decor
 * entry toggles that covering on the house, room or shop, re-renders the interior and closes the
 * panel. Submitting furniture hands the cell to placement mode instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UI_NewFurnitureEditor : UI_Panel, IRecordInstance
{
    public static UI_NewFurnitureEditor instance;

    public ListBehaviourHandler furnitureList;
    public ListBehaviourHandler wallpaperList;
    public ListBehaviourHandler floorsList;
    public ListBehaviourHandler paintList;
    public ListBehaviourHandler shopFurnitureList;
    public UnityEngine.GameObject noFurnitureMessage;
    public UnityEngine.GameObject noWallpaperMessage;
    public UnityEngine.GameObject noFlooringMessage;
    public UnityEngine.GameObject noPaintMessage;
    public UnityEngine.GameObject noShopFurnitureMessage;
    public UnityEngine.GameObject furnitureHeader;
    public UnityEngine.GameObject wallpaperHeader;
    public UnityEngine.GameObject flooringHeader;
    public UnityEngine.GameObject paintHeader;
    public UnityEngine.GameObject shopFurnitureHeader;
    public List<InventoryCell> furniture;
    public List<InventoryCell> wallpapers;
    public List<InventoryCell> floors;
    public List<InventoryCell> paints;
    public UI_Tabs tabs;
    public GameObject bumpers;
    public MyContentSizeFitter decorFitter;
    public MyContentSizeFitter furnitureFitter;
    public Transform furnitureList_root;
    public Transform decorList_root;
    #region Unusable
    bool furnitureUsable;
    bool paintUsable;
    bool wallpaperUsable;
    bool flooringUsable;
    public Color unusableNormalColor;
    public Color unusableSelectedColor;
    #endregion
    /// <summary>
    /// Static, so the last chosen tab survives closing and reopening the editor; ChangedTab writes
    /// it and Init restores it.
    /// </summary>
    static int mLastOpenedTab;
    /// <summary>
    /// Set by Init; when true the editor opens with both tabs even outside the house or shop.
    /// </summary>
    bool openedViaGrumboire;
    public const string camperStoveUUID = "949872f2b118b8c479ef80d5b81be28d";
    public const string camperBedUUID = "05fc7f481d666da41b9fe9c95014db33";

    public void RecordInstance()=> instance = this;
    /// <summary>
    /// Requests the generic modal panel when this panel wakes.
    /// </summary>
    void Awake() => ManagerSingleton<UIManager>.I().GetPanel<UI_GenericModal>(null, 3);
    /// <summary>
    /// Call once per opening, after the panel is obtained (see TryFurnish); every list and the
    /// usable flags are derived from the scene at that moment.
    /// </summary>
    public void Init(bool viaGrumboire)
    {
        // The inventories are collected and the camper items restored before the cell lists are
        // filtered, so those items appear in this opening's lists.
        ManagerSingleton<InventoryManager>.I().SendToFurnitureInventory(null);
        ManagerSingleton<InventoryManager>.I().SendToDecorInventory(null);
        AddItemIfMIssingFromWorldAndInventory(camperStoveUUID);
        AddItemIfMIssingFromWorldAndInventory(camperBedUUID);
        openedViaGrumboire = viaGrumboire;
        if (InCustomizableBuilding())
        {
            // Opening inside the house or shop clears the new-furniture alert; opening from
            // elsewhere leaves it set.
            InventoryManager.I().newFurnitureAlert = false;
        }
        // True when furniture can be placed here or the editor came from the Grumboire; false
        // hides the furniture tab below.
        bool verdict = InCustomizableBuilding() || viaGrumboire;
        furniture = InventoryManager.I().furnitureInventory.GetFilteredCells(ItemLibrary.ItemIsFurniture);
        wallpapers = InventoryManager.I().decorInventory.GetFilteredCells(ItemLibrary.ItemIsWallpaper);
        floors = InventoryManager.I().decorInventory.GetFilteredCells(ItemLibrary.ItemIsFlooring);
        paints = InventoryManager.I().decorInventory.GetFilteredCells(ItemLibrary.ItemIsPaint);
        // Both furniture lists share the select, deselect and submit handlers, which all index the
        // same furniture list, so their rows must match its indices.
        furnitureList.renderDelegate += RenderFurniture;
        furnitureList.selectDelegate += SelectItem;
        furnitureList.deselectDelegate += DeselectItem;
        furnitureList.submitDelegate += SubmitFurniture;
        furnitureList.rightClickDelegate += RightClickFurniture_Editor;

        shopFurnitureList.renderDelegate += RenderShopFurniture;
        shopFurnitureList.selectDelegate += SelectItem;
        shopFurnitureList.deselectDelegate += DeselectItem;
        shopFurnitureList.submitDelegate += SubmitFurniture;
        shopFurnitureList.rightClickDelegate += RightClickFurniture_Editor;

        tabs.tabChanged += ChangedTab;
        // Read into a local before Fill, because ChangedTab is already subscribed and overwrites
        // mLastOpenedTab whenever a tab change is raised.
        var TAB = mLastOpenedTab;
        tabs.Fill();
        tabs.SelectTab(TAB);
        // With furniture unusable and no Grumboire opening, the furniture tab is disabled, the
        // decor tab is forced and the tab bumpers are hidden.
        if (!verdict)
        {
            tabs.DisableTab(0);
            tabs.SelectTab(1);
            bumpers.SetActive(false);
        }
        wallpaperList.renderDelegate += RenderWallpaper;
        wallpaperList.submitDelegate += SubmitWallpaper;
        wallpaperList.selectDelegate += SelectWallpaper;
        wallpaperList.deselectDelegate += DeselectWallpaper;
        floorsList.renderDelegate += RenderFloor;
        floorsList.submitDelegate += SubmitFloor;
        floorsList.selectDelegate += SelectFloor;
        floorsList.deselectDelegate += DeselectFloor;
        paintList.renderDelegate += RenderPaint;
        paintList.submitDelegate += SubmitPaint;
        paintList.selectDelegate += SelectPaint;
        paintList.deselectDelegate += DeselectPaint;
        // Runs after every delegate is attached, since FillList renders rows through them.
        Refresh();
    }

    /// <summary>
    /// The select and deselect pairs for the three decor lists open or close the floating item
    /// description next to the row's button, each indexing its own category list.
    /// </summary>
    void DeselectPaint(int index, Transform root)=> UI_FloatingItemDescriber.CloseIfInstanced(true);
    void SelectPaint(int index, Transform root) => ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>(null).Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(paints[index].template).HideTag();
    void DeselectFloor(int index, Transform root) => UI_FloatingItemDescriber.CloseIfInstanced(true);
    void SelectFloor(int index, Transform root) => ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>(null).Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(floors[index].template).HideTag();
    void DeselectWallpaper(int index, Transform root) => UI_FloatingItemDescriber.CloseIfInstanced(true);
    void SelectWallpaper(int index, Transform root) => ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>(null).Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(wallpapers[index].template).HideTag();

    /// <summary>
    /// Adds one copy of the item to the furniture inventory only when it is neither placed on any
    /// tile nor already held, so the camper stove and bed cannot be lost for good.
    /// </summary>
    static void AddItemIfMIssingFromWorldAndInventory(string uuid)
    {
        var cab = FullItemLibrary.Get().GetItemByUUID(uuid);
        bool onTiles = ManagerSingleton<TileStuff.TileManager>.I().TilesContainThis(cab);
        bool inInventory = InventoryManager.I().furnitureInventory.HasItem(cab, 1);
        if (!onTiles && !inInventory)
        {
            InventoryManager.I().furnitureInventory.Add(cab);
        }
    }
    /// <summary>
    /// Right-clicking a furniture row has no effect.
    /// </summary>
    void RightClickFurniture_Editor(int index, UnityEngine.Transform root) { }
    /// <summary>
    /// Paint covers the house's outer walls, so it applies only on the farm; choosing the paint
    /// already applied removes it.
    /// </summary>
    void SubmitPaint(int index, UnityEngine.Transform root)
    {
        if (GameManager.I().WhatSceneAreWeIn() != SceneTag.playerFarm)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.youCantUseThatHere.ToString());
            return;
        }
        DecorativeItem decorativeItem = paints[index].template as DecorativeItem;
        // Toggle: the same item clears the covering, any other item replaces it.
        if (House().outerWalls_covering == decorativeItem) { House().outerWalls_covering = null; }
        else House().outerWalls_covering = decorativeItem;
        // Called without the interior flag; on the farm DecorChanged re-renders the house
        // exterior.
        DecorChanged();
    }
    /// <summary>
    /// Flooring goes into the room the player stands in when in the house, or onto the whole shop
    /// floor when in the shop.
    /// </summary>
    void SubmitFloor(int index, UnityEngine.Transform root)
    {
        if (GameManager.I().WhatSceneAreWeIn() != SceneTag.playerHouse && GameManager.I().WhatSceneAreWeIn() != SceneTag.playerShop)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.youCantUseThatHere.ToString());
            return;
        }
        DecorativeItem decorativeItem = floors[index].template as DecorativeItem;
        if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerHouse)
        {
            // Rooms 0 to 2 map to floorA to floorC; -1 (no player) or an index of 3 or more
            // returns before anything is re-rendered or closed.
            switch (WhichRoom())
            {
                // Picking the flooring already in the room clears it back to null.
                case 0: this.House().floorA = this.House().floorA == decorativeItem ? null : decorativeItem; break;
                case 1: this.House().floorB = this.House().floorB == decorativeItem ? null : decorativeItem; break;
                case 2: this.House().floorC = this.House().floorC == decorativeItem ? null : decorativeItem; break;
                default: return;
            }
        }
        else
        {
            ManagerSingleton<PlayerShopManager>.I().shopFlooring = ManagerSingleton<PlayerShopManager>.I().shopFlooring == decorativeItem ? null : decorativeItem;
        }
        DecorChanged(true);
    }
    /// <summary>
    /// Same flow as SubmitFloor, applied to wallpaperA to wallpaperC or the shop wallpaper.
    /// </summary>
    void SubmitWallpaper(int index, UnityEngine.Transform root)
    {
        if (GameManager.I().WhatSceneAreWeIn() != SceneTag.playerHouse && GameManager.I().WhatSceneAreWeIn() != SceneTag.playerShop)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.youCantUseThatHere.ToString());
            return;
        }
        DecorativeItem decorativeItem = wallpapers[index].template as DecorativeItem;
        if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerHouse)
        {
            switch (WhichRoom())
            {
                case 0: this.House().wallpaperA = this.House().wallpaperA == decorativeItem ? null : decorativeItem; break;
                case 1: this.House().wallpaperB = this.House().wallpaperB == decorativeItem ? null : decorativeItem; break;
                case 2: this.House().wallpaperC = this.House().wallpaperC == decorativeItem ? null : decorativeItem; break;
                default: return;
            }
        }
        else
        {
            ManagerSingleton<PlayerShopManager>.I().shopWallpaper = ManagerSingleton<PlayerShopManager>.I().shopWallpaper == decorativeItem ? null : decorativeItem;
        }
        DecorChanged(true);
    }
    /// <summary>
    /// Returns the index of the first roomBounds child whose mesh bounds contain the player, so
    /// child order decides room letters (child 1 is room B). With no player it returns -1; with no
    /// roomBounds object, or the player outside every child, it falls back to room 0.
    /// </summary>
    int WhichRoom()
    {
        GameObject roomBounds = GameObject.Find("roomBounds");
        if (!Player.HasInstance) { return -1; }
        if (roomBounds == null) { return 0; }
        for (int i = 0; i < roomBounds.transform.childCount; i++)
        {
            if (roomBounds.transform.GetChild(i).GetComponent<MeshRenderer>().bounds.Contains(Player.instance.transform.position))
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Re-renders whichever building the scene shows (house interior, shop interior, or the house
    /// seen from the farm or its expansion), then closes the editor.
    /// </summary>
    void DecorChanged(bool interior = false)
    {
        if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerHouse)
        {
            ManagerSingleton<WorldItemManager>.I().RenderPlayerHouseInterior(House());
        }
        else if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerShop)
        {
            ManagerSingleton<WorldItemManager>.I().RenderPlayerShopInterior();
        }
        else if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerFarm || GameManager.I().WhatSceneAreWeIn() == SceneTag.playerFarmExpansion)
        {
            ManagerSingleton<WorldItemManager>.I().RenderPlayerHouse(House());
        }
        BeginClose();
    }
    WorldItemManager.PlayerBuildingTemplate House()=> ManagerSingleton<WorldItemManager>.I().playerHouse;

    /// <summary>
    /// Shows the list when amount is 1 or more and the empty message otherwise; the header is
    /// always shown.
    /// </summary>
    static void ToggleComponents(GameObject header, ListBehaviourHandler list, GameObject noneMessage, int amount, bool correctScene)
    {
        list.gameObject.SetActive(amount >= 1);
        noneMessage.SetActive(amount < 1);
        header.SetActive(true);
        // Sections that cannot be used here are moved to the end of the layout in header, list,
        // message order, so usable categories stay on top.
        if (!correctScene)
        {
            header.transform.SetAsLastSibling();
            list.gameObject.transform.SetAsLastSibling();
            noneMessage.transform.SetAsLastSibling();
        }
    }
    void Refresh()
    {
        // Recomputes the usable flags, which the Render methods read while the lists fill, so they
        // are set before any FillList call.
        SceneTag currentScene = GameManager.I().WhatSceneAreWeIn();
        furnitureUsable = InCustomizableBuilding();
        // Paint is usable only on the farm; wallpaper and flooring only in the house or shop.
        paintUsable = currentScene == SceneTag.playerFarm;
        wallpaperUsable = currentScene == SceneTag.playerHouse || currentScene == SceneTag.playerShop;
        flooringUsable = currentScene == SceneTag.playerHouse || currentScene == SceneTag.playerShop;

        if (currentScene == SceneTag.playerShop)
        {
            // FindIndex gives -1 when nothing matches, so index + 1 is 0 for an empty category and
            // at least 1 otherwise. For example, if the first shop display item sits at index 3, 4
            // is passed and that section counts as non-empty.
            int normalIndex = furniture.FindIndex((InventoryCell item) => item.template != null && !item.template.tags.Contains(ItemTag.playerShopDisplay));
            int playerShopIndex = furniture.FindIndex(item => item.ItemTagged(ItemTag.playerShopDisplay));
            ToggleComponents(this.furnitureHeader, this.furnitureList, this.noFurnitureMessage, normalIndex + 1, furnitureUsable);
            ToggleComponents(this.shopFurnitureHeader, this.shopFurnitureList, this.noShopFurnitureMessage, playerShopIndex + 1, furnitureUsable);
            // The shop list is filled with the whole furniture count; RenderShopFurniture hides
            // rows that are not shop displays, while RenderFurniture hides the shop displays in
            // the main list.
            shopFurnitureList.FillList(furniture.Count);
        }
        else
        {
            ToggleComponents(this.furnitureHeader, this.furnitureList, this.noFurnitureMessage, furniture.Count, furnitureUsable);
            // Outside the shop the shop-furniture section is hidden entirely and never filled.
            this.shopFurnitureHeader.SetActive(false);
            this.shopFurnitureList.gameObject.SetActive(false);
            this.noShopFurnitureMessage.SetActive(false);
        }
        ToggleComponents(this.wallpaperHeader, this.wallpaperList, this.noWallpaperMessage, this.wallpapers.Count, wallpaperUsable);
        ToggleComponents(this.flooringHeader, this.floorsList, this.noFlooringMessage, this.floors.Count, flooringUsable);
        ToggleComponents(this.paintHeader, this.paintList, this.noPaintMessage, this.paints.Count, paintUsable);

        furnitureList.FillList(furniture.Count);
        wallpaperList.FillList(this.wallpapers.Count);
        floorsList.FillList(this.floors.Count);
        paintList.FillList(this.paints.Count);
        // Only the wallpaper and flooring lists are passed to this hook; the paint list is not.
        var floorWallTransforms = new Transform[]{ this.wallpaperList.transform, this.floorsList.transform};
        UI_GenericOobletListModule.HookToBase_Arr_S(floorWallTransforms, 100f, false);
        // Fitters are resized only when active in the hierarchy, so the one on the hidden tab is
        // left as is until ChangedTab calls Refresh again.
        if (this.decorFitter.gameObject.activeInHierarchy) { this.decorFitter.Resize(true); }
        if (this.furnitureFitter.gameObject.activeInHierarchy) { this.furnitureFitter.Resize(true); }
    }
    void RenderPaint(int index, UnityEngine.Transform root)
    {
        RenderDecor(paints[index].template as DecorativeItem, root);
        // An unusable row is only recolored; it stays clickable, and SubmitPaint rejects it by
        // checking the scene itself.
        if (!paintUsable) { SetButtonBlocked(root.Find("btn").GetComponent<Button>()); }
    }
    void RenderFloor(int index, UnityEngine.Transform root)
    {
        RenderDecor(floors[index].template as DecorativeItem, root);
        if (!flooringUsable) { SetButtonBlocked(root.Find("btn").GetComponent<Button>()); }
    }
    void RenderDecor(DecorativeItem decorativeItem, UnityEngine.Transform root) => root.Find("btn/icon").GetComponent<Image>().sprite = decorativeItem.Sprite;
    void RenderWallpaper(int index, Transform root)
    {
        RenderDecor(this.wallpapers[index].template as DecorativeItem, root);
        if (!wallpaperUsable) { SetButtonBlocked(root.Find("btn").GetComponent<Button>()); }
    }
    /// <summary>
    /// Hides both tab roots and any open description, then shows only the root for index 0
    /// (furniture) or 1 (decor); any other index leaves both hidden.
    /// </summary>
    void ChangedTab(int index, Transform root)
    {
        this.furnitureList_root.gameObject.SetActive(false);
        this.decorList_root.gameObject.SetActive(false);
        UI_FloatingItemDescriber.CloseIfInstanced(true);
        switch (index)
        {
            case 0: { this.furnitureList_root.gameObject.SetActive(true); break; }
            case 1: { this.decorList_root.gameObject.SetActive(true); break; }
        }
        mLastOpenedTab = index;
        Refresh();
    }
    void SubmitFurniture(int index, UnityEngine.Transform root)
    {
        // Placement is allowed only inside the house or shop, even when the editor was opened from
        // the Grumboire.
        if (!InCustomizableBuilding())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.youCantPlaceThatHere.ToString());
            return;
        }
        // Gets the decor-mode tooltips panel before placement mode starts; Update closes it again
        // on cancel.
        var _ = ManagerSingleton<UIManager>.I().GetPanel<UI_DecorModeTooltips>(null);
        InventoryCell icell = this.furniture[index];
        ManagerSingleton<PlaceItemHelper>.I().EnterPlacementMode(icell);
        BeginClose();
    }
    void DeselectItem(int index, Transform root) => UI_FloatingItemDescriber.CloseIfInstanced(true);
    void SelectItem(int index, Transform root) => ManagerSingleton<UIManager>.I().GetPanel<UI_FloatingItemDescriber>(null).Position(root.GetComponentInChildren<AltButtonJuice2>().transform).Mode_None().DescribeThis(this.furniture[index].template).HideTag();
    /// <summary>
    /// In the shop, shop display items still get their icon and count set but their row is
    /// deactivated, as they appear in the shop list instead.
    /// </summary>
    void RenderFurniture(int index, UnityEngine.Transform root)
    {
        if (GameManager.I().WhatSceneAreWeIn() == SceneTag.playerShop && furniture[index].ItemTagged(ItemTag.playerShopDisplay))
        {
            root.gameObject.SetActive(false);
        }

        TMPro.TMP_Text amount = root.Find("btn/amt_bg/amt").GetComponent<TMPro.TMP_Text>();
        root.Find("btn/icon").GetComponent<Image>().sprite = furniture[index].template.Sprite;
        // Shows the number of copies held in this cell.
        amount.text = furniture[index].amt.ToString() ?? "";
        if (!furnitureUsable) { SetButtonBlocked(root.Find("btn").GetComponent<Button>()); }
        // The check mark is turned off on every rendered row.
        root.Find("check").gameObject.SetActive(false);
    }
    /// <summary>
    /// ColorBlock is a struct, so a copy is edited and assigned back to the button; only the normal
    /// and highlighted colors change.
    /// </summary>
    void SetButtonBlocked(Button btn)
    {
        ColorBlock colors = btn.colors;
        colors.normalColor = unusableNormalColor;
        colors.highlightedColor = unusableSelectedColor;
        btn.colors = colors;
    }
    void RenderShopFurniture(int index, UnityEngine.Transform root)
    {
        if (!furniture[index].ItemTagged(ItemTag.playerShopDisplay))
        {
            root.gameObject.SetActive(false);
        }
        TMPro.TMP_Text amount = root.Find("btn/amt_bg/amt").GetComponent<TMPro.TMP_Text>();
        root.Find("btn/icon").GetComponent<Image>().sprite = furniture[index].template.Sprite;
        amount.text = furniture[index].amt.ToString() ?? "";
        root.Find("check").gameObject.SetActive(false);
    }
    /// <summary>
    /// Closing the editor also closes the generic modal and any floating description it may have
    /// opened.
    /// </summary>
    public override void OnPanelIsClosing()
    {
        UI_GenericModal.CloseIfInstanced();
        UI_FloatingItemDescriber.CloseIfInstanced(true);
    }
    void Update()
    {
        // Input is ignored while the panel animates open or closed.
        if (closing || opening) return;
        InputController.GetInputObjects(out InputController inputController, out Rewired.Player player);
        // Cancel closes the editor along with the placement tooltips and the most recent placement
        // mode panel.
        if (inputController.CancelBtn(player))
        {
            BeginClose();
            UI_DecorModeTooltips.Close();
            UI_FurniturePlacementMode.CloseLatest();
        }
    }
    /// <summary>
    /// Entry point: returns true only when the editor was opened and initialized. It fails while
    /// the free camera runs, outside the farm, house or shop unless opened from the Grumboire, when
    /// decorating is not yet allowed, or when the player shop is not actually closed.
    /// </summary>
    public static bool TryFurnish(bool viaGrumboire)
    {
        if (NewFreeCam.freeCamRunning) { return false; }
        var currentScene = GameManager.I().WhatSceneAreWeIn();
        bool sceneCondAllows = currentScene == SceneTag.playerFarm || currentScene == SceneTag.playerHouse || currentScene == SceneTag.playerShop;
        if (viaGrumboire) { sceneCondAllows = true; }
        SystemToggle.CanDecorate();
        if (!sceneCondAllows)
        {
            return false;
        }
        if (SystemToggle.CanDecorate())
        {
            // The shop-closed check applies in every scene, not only in the shop.
            if (!ManagerSingleton<PlayerShopManager>.I().shopActuallyClosed)
            {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.cantEditWhileOpen.ToString());
                return false;
            }
            UI_NewFurnitureEditor editor = ManagerSingleton<UIManager>.I().GetPanel<UI_NewFurnitureEditor>(null);
            editor.Init(viaGrumboire);
            return true;
        }
        else
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null).Init(PlaceItemHelper.fixUpFirst.ToString());
            return false;
        }
    }
    bool InPlayerHouse()=> GameManager.I().WhatSceneAreWeIn() == SceneTag.playerHouse;
    bool InCustomizableBuilding()=> GameManager.I().WhatSceneAreWeIn() == SceneTag.playerHouse || GameManager.I().WhatSceneAreWeIn() == SceneTag.playerShop;
}
