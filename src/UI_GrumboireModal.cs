/*
 * Book-style modal that shows one page panel at a time and tracks it in the static lastPage and
 * currentPage fields. OpenPage or OpenOnPage fetches a page panel from UIManager, calls its Init
 * and stores its instance. PageChanged then passes lastPage to the GrumboireTabs child. Page
 * panels call OpenNext to step through UILibrary's page order, which also updates the pagination
 * dots, the page number and the recolour material. PageNumber, OpenNext and Close all go through
 * the static instance, so RecordInstance must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using static UILibrary;
using TMPro;

public class UI_GrumboireModal : UI_Panel, IRecordInstance
{
    public static UI_GrumboireModal instance;
    public Color[] pageColours;
    public UI_List pagination;
    public TMP_Text pageNumber;

    /// <summary>
    /// Static, so the last viewed page outlives the modal; OpenLast reopens it.
    /// </summary>
    public static GrumboirePage lastPage = GrumboirePage.inventory;

    public RectTransform book;
    public TMP_Text stuffLabel;
    public TMP_Text frenzLabel;
    public TMP_Text oobletsLabel;
    public TMP_Text badgesLabel;
    public TMP_Text almanacLabel;

    public GameObject energyMeterPrefab;
    public Transform meterOnScreen;
    public Transform meterOffscreen;
    float showEnergyUntil;

    /// <summary>
    /// Looked up on each access: every read calls ModularInstance with the forEnergy child and the
    /// prefab.
    /// </summary>
    EnergyMeter energyMeter => EnergyMeter.ModularInstance(transform.Find("forEnergy"), energyMeterPrefab);

    public Material recolourMaterial;

    public void RecordInstance() {
        instance = this;
    }

    /// <summary>
    /// Sets the tab labels from TextObject.Create lookups, initialises the energy meter, then plays
    /// the open sound.
    /// </summary>
    private void Start() {
        stuffLabel.text = TextObject.Create("UI_Buttons/grumboire_stuff", "stuff!", "").ToString();
        frenzLabel.text = TextObject.Create("UI_Buttons/grumboire_frenz", "Frenz!", "").ToString();
        oobletsLabel.text = TextObject.Create("UI_Buttons/grumboire_ooblets", "ooblets", "").ToString();
        badgesLabel.text = TextObject.Create("UI_Buttons/grumboire_badges", "badges", "").ToString();
        almanacLabel.text = TextObject.Create("UI_Buttons/grumboire_almanac", "almanac", "").ToString();

        energyMeter.Modular_Init();

        ServiceSingleton<AudioManager>.I().PlaySequence(
            AudioLibrary.Get().grumboireOpenSound);
    }

    /// <summary>
    /// Stores pg as lastPage, refreshes the tabs, sizes the dot list to UILibrary's grumboirePages
    /// and doubles the scale of the dot whose page equals pg. The number shown is one-based: if pg
    /// is at index 2 the label shows 3, and if pg is not in the list activeIndex stays -1 and the
    /// label shows 0.
    /// </summary>
    public static void PageNumber(GrumboirePage pg) {
        int activeIndex = -1;
        lastPage = pg;
        instance.PageChanged();
        instance.pagination.ResizeTo(UILibrary.Get().grumboirePages.Length);
        for (int i = 0; i < instance.pagination.items.Length; i++) {
            GrumboirePage grumboirePage = UILibrary.Get().grumboirePages[i];
            instance.pagination.items[i].transform.Find("dotImg").localScale =
                (grumboirePage == pg ? Vector3.one * 2 : Vector3.one);
            if (grumboirePage == pg) activeIndex = i;
        }
        instance.pageNumber.text = (activeIndex + 1).ToString();

        ServiceSingleton<AudioManager>.I().PlaySequence(
            AudioLibrary.Get().grumboirePageTurnSound);
    }

    public void PageChanged() {
        GetComponentInChildren<GrumboireTabs>().PageUpdate(lastPage);
    }

    /// <summary>
    /// Returns early when there is no instance or it is already closing, so repeated calls start
    /// only one close; the held item is then refreshed from the selected hotbar cell.
    /// </summary>
    static public void Close()
    {
        if (instance)
        {
            if (instance.closing)
            {
                return;
            }
            instance.BeginClose(); 
            InventoryCell held = ManagerSingleton<InventoryManager>.I().SelectedHotbarItem();
            ManagerSingleton<InventoryManager>.I().RefreshHeldItem(held);
        }
    }

    /// <summary>
    /// A missing instance counts as closed.
    /// </summary>
    public static bool ClosingOrClosed ()
    {
        if ( instance == null ) return true;
        if (instance.closing)
        {
            return true;
        }

        return false;
    }

    public override void OnPanelIsClosing()
    {
        base.OnPanelIsClosing();
        
        ServiceSingleton<AudioManager>.I().PlaySequence(
            AudioLibrary.Get().grumboireCloseSound);
    }

    public void ShowMeter ()
    {
        energyMeter.Modular_DoDisplay(true, 3f);
    }

    /// <summary>
    /// Static, so it outlives one modal instance; it holds whichever page panel OpenPage or
    /// OpenOnPage last created.
    /// </summary>
    private static IGrumboirePage currentPage;
    /// <summary>
    /// p is cast straight to GrumboirePage. Clicking the page already shown does nothing, and
    /// leaving the inventory is refused with an error tip while UI_Inventory.CanClose is false. The
    /// new page opens before the old one is instantly closed, and panel still refers to the old
    /// page at that point.
    /// </summary>
    public void ClickedOnPage(int p) {
        GrumboirePage gp = (GrumboirePage)p;
        if (currentPage as UI_Panel) {
            if (currentPage.PageOfGrumboire() == gp) {
                return;
            }
        }

        // do not allow to close
        UI_Panel panel = currentPage as UI_Panel;
        if (panel is UI_Inventory) {
            if (!UI_Inventory.CanClose()) {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(
                    UI_Inventory.placeItemFirst.ToString());
                return;
            }
        }
        OpenPage((GrumboirePage)p);

        if ( panel != null)
        {
            panel.BeginInstantClose();
        }

        PageChanged();
        ServiceSingleton<AudioManager>.I().PlaySequence(
            AudioLibrary.Get().grumboirePageTurnSound);
    }

    /// <summary>
    /// Uses GetPanel's default tween and clears the input selection before opening the ooblets
    /// page. main, unused, unused2, followBaby and unknown values open nothing and leave
    /// currentPage unchanged; lastPage is not set here.
    /// </summary>
    public void OpenOnPage(GrumboirePage page) {
        switch (page) {
            case GrumboirePage.main:
                break;
            case GrumboirePage.friends:
                ManagerSingleton<UIManager>.I().GetPanel<UI_AlmanacFriends>().Init();
                currentPage = UI_AlmanacFriends.instance;
                break;
            case GrumboirePage.inventory:
                ManagerSingleton<UIManager>.I().GetPanel<UI_Inventory>().Init();
                currentPage = UI_Inventory.instance;
                break;
            case GrumboirePage.badges:
                ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireBadges>().Init();
                currentPage = UI_GrumboireBadges.instance;
                break;
            case GrumboirePage.almanac:
                ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireAlmanac>().Init();
                currentPage = UI_GrumboireAlmanac.instance;
                break;
            case GrumboirePage.ooblets:
                ManagerSingleton<InputController>.I().SelectThis(null);
                ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireNewOoblets>().Init();
                currentPage = UI_GrumboireNewOoblets.instance;
                break;
            case GrumboirePage.unused2: break;
            case GrumboirePage.unused: break;
            case GrumboirePage.followBaby: break;
            default:
                break;
        }
    }

    public void OpenLast() {
        OpenSpecific(lastPage);
    }

    /// <summary>
    /// lastPage is set after OpenOnPage, so PageChanged shows the tabs for the requested page.
    /// </summary>
    public void OpenSpecific(GrumboirePage page) {
        OpenOnPage(page);
        lastPage = page;
        PageChanged();
    }

    /// <summary>
    /// Uses the same inventory guard as ClickedOnPage. GetNext picks the neighbour of current in
    /// direction dir (1 or -1 from the callers shown). The new page opens before src is instantly
    /// closed, and the enum value of the new page is used as the colour index.
    /// </summary>
    public static void OpenNext(UI_Panel src, GrumboirePage current, int dir) {
        if (src is UI_Inventory) {
            if (!UI_Inventory.CanClose()) {
                ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(
                    UI_Inventory.placeItemFirst.ToString());
                return;
            }
        }
        GrumboirePage newPage = UILibrary.Get().GetNext(current, dir);

        OpenPage(newPage);
        PageNumber(newPage);

        var modalTween = (dir == 1)
            ? UILibrary.Get().slidingTweens[0] 
            : UILibrary.Get().slidingTweens[2];

        src.BeginInstantClose();
        instance.Recolour((int)newPage);
    }

    /// <summary>
    /// index must be inside pageColours, or the array access throws.
    /// </summary>
    public void Recolour(int index) {
        recolourMaterial.color = pageColours[index];
    }

    /// <summary>
    /// Every page uses UILibrary's emptyTween. A page other than the five handled ones still sets
    /// lastPage but opens nothing and leaves currentPage unchanged.
    /// </summary>
    public static void OpenPage(GrumboirePage page) {
        lastPage = page;
        UIPanelTween tween = UILibrary.Get().emptyTween;
        if (page == GrumboirePage.friends) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_AlmanacFriends>(tween).Init();
            currentPage = UI_AlmanacFriends.instance;
        }
        if (page == GrumboirePage.inventory) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_Inventory>(tween).Init();
            currentPage = UI_Inventory.instance;
        }
        if (page == GrumboirePage.badges) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireBadges>(tween).Init();
            currentPage = UI_GrumboireBadges.instance;
        }
        if (page == GrumboirePage.almanac) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireAlmanac>(tween).Init();
            currentPage = UI_GrumboireAlmanac.instance;
        }
        if (page == GrumboirePage.ooblets) {
            ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireNewOoblets>(tween).Init();
            currentPage = UI_GrumboireNewOoblets.instance;
        }
    }
}
