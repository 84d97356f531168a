using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Journal page of the player's friends: each befriendable NPC met so far, with their friendship level and the
/// progress towards the next one.
/// </summary>
public class UI_AlmanacFriends : UI_Panel, IRecordInstance, IGrumboirePage
{
    public static UI_AlmanacFriends instance;

    /// <summary>
    /// Friendship points per level, as on the friendship HUD's meter.
    /// </summary>
    const int pointsPerLevel = 80;

    public ListBehaviourHandler friendsList;
    public GameObject noFriends;

    List<NPCName> friends = new List<NPCName>();

    static TextObject levelText;

    public void RecordInstance()
    {
        instance = this;
    }

    public UILibrary.GrumboirePage PageOfGrumboire()
    {
        return UILibrary.GrumboirePage.friends;
    }

    public void Init()
    {
        if (levelText == null)
            levelText = TextObject.Create("UI_AlmanacFriends/level", "level {0}");

        friends = NPCLibrary.Get().GetBefriendableNPCs(true);
        noFriends.SetActive(friends.Count == 0);

        friendsList.renderDelegate += RenderFriend;
        friendsList.FillList(friends.Count);
    }

    void RenderFriend(int index, Transform root)
    {
        NPCName npc = friends[index];
        int points = NPCStatus.Get(npc).friendshipPoints;

        Image portrait = root.Find("portrait").GetComponent<Image>();
        portrait.sprite = StaticNPCData.Get(npc).portrait;
        portrait.SetNativeSize();

        SetText("name", root, StaticNPCData.Get(npc).npcName_obj);
        SetText("level", root, levelText.ToString((points / pointsPerLevel).ToString()));
        root.GetComponentInChildren<UI_LinearMeter>().HardSet(points % pointsPerLevel, pointsPerLevel);
    }

    void Update()
    {
        GrumboireTabs.PageInput(this, UILibrary.GrumboirePage.friends);
    }
}
