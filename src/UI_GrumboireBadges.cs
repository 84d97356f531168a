/*
 * Fills the journal's badge page from BadgeLibrary. Init takes the library's array, which is empty
 * when the library or its array is missing, and asks the list to render one row per badge. Each
 * row asks BadgeManager whether the tag is earned, tints the graphic, and writes the name,
 * description and a progress fraction. Update passes page-switching input to GrumboireTabs.
 */
using Badges;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Journal page of the badges: each badge's graphic, name and what earns it, with the player's progress. Badges
/// not earned yet are greyed.
/// </summary>
public class UI_GrumboireBadges : UI_Panel, IRecordInstance, IGrumboirePage
{
    public static UI_GrumboireBadges instance;

    public ListBehaviourHandler badgeList;
    /// <summary>
    /// Dark grey at full opacity, multiplied into the graphic of badges not yet earned.
    /// </summary>
    public Color notEarnedColor = new Color(0.3f, 0.3f, 0.3f, 1f);

    BadgeObject[] badges = new BadgeObject[0];

    public void RecordInstance()
    {
        instance = this;
    }

    public UILibrary.GrumboirePage PageOfGrumboire()
    {
        return UILibrary.GrumboirePage.badges;
    }

    public void Init()
    {
        BadgeLibrary lib = BadgeLibrary.Get();
        badges = lib != null && lib.badges != null ? lib.badges : new BadgeObject[0];

        badgeList.renderDelegate += RenderBadge;
        badgeList.FillList(badges.Length);
    }

    void RenderBadge(int index, Transform root)
    {
        BadgeObject badge = badges[index];
        bool got = ManagerSingleton<BadgeManager>.I().BadgeIsGot(badge.tag);

        // Every row must have a child named graphic with an Image on it.
        Image graphic = root.Find("graphic").GetComponent<Image>();
        graphic.sprite = badge.graphic;
        graphic.color = got ? Color.white : notEarnedColor;

        SetText("name", root, badge.visualName_obj);
        SetText("desc", root, badge.description_obj);
        // Reads, for example, "2/5" when Progress returns 2 and amount is 5.
        SetText("progress", root, badge.Progress() + "/" + badge.amount);
    }

    void Update()
    {
        GrumboireTabs.PageInput(this, UILibrary.GrumboirePage.badges);
    }
}
