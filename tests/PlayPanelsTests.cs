/*
 * Drives the journal, the inventory grid, the day summary and a save round trip through key
 * presses and clicked UI paths, then checks what the panels show or what the save holds. Each test
 * calls InPlay first, and Playing as well where it opens panels, before any key press. The panels
 * are reached by their full hierarchy paths, so renaming any object on such a path breaks the
 * Click and Find calls that use it.
 */
using UnityEngine;
using Xunit;

/// <summary>The panels of play: the journal's pages, the pause menu and settings, the saves.</summary>
public class PlayPanelsTests : GameTest
{
    [Fact]
    public void TheJournalsOobletRow_PromptsManageAndSendHome()
    {
        InPlay();
        Playing();
        // One bee follower gives the ooblets tab a row, so the prompt row has manage and send home
        // to show; slots 4 and 5 of promptTexts are the ones expected to hold them.
        OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        Assert.Null(Opened<UI_Tooltip>());
        Assert.Equal(("manage", "send home"), (UI_Tooltipper.instance.promptTexts[4].text, UI_Tooltipper.instance.promptTexts[5].text));
    }

    [Fact]
    public void TheJournalsBadgesPage_SaysHowManyGummiesToEarn()
    {
        InPlay();
        Playing();
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/badges");
        // The gummy goal is read from the desc child of the first badge row.
        Assert.Equal("Earn 1000 gummies", UI_GrumboireBadges.instance.badgeList.uiList.items[0].transform.Find("desc").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void OnTheAlmanacPage_ASpeciesChosenOpensNoEmptyTooltip_AndTheJournalKeyCloses()
    {
        InPlay();
        Playing();
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/almanac");
        Click(UI_GrumboireAlmanac.instance.oobletList.list.uiList.items[1].transform.Find("btn").gameObject);
        Assert.Null(Opened<UI_Tooltip>());
        Press("Grumboire");
        // Frames run after the second press so the close has taken effect before both the modal
        // and the almanac page are checked as gone.
        Frames(10, 0.05f);
        Assert.Null(Opened<UI_GrumboireModal>());
        Assert.Null(Opened<UI_GrumboireAlmanac>());
    }

    [Fact]
    public void WithNoOoblets_TheOobletsPageOffersNoOobletMenu()
    {
        InPlay();
        Playing();
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        Assert.Null(GameObject.Find("UIManager/UI/UI_GrumboireNewOoblets/info/menu/moves"));
    }

    [Fact]
    public void AStackInHand_WhenTheAutosaveComes_IsInTheSaveOncePutDown()
    {
        InPlay();
        Playing();
        InventoryManager.I().playerInventory.Add(Item("CarootSoup"), 3);
        InventoryManager.I().playerInventory.Add(Item("CarootSeed"), 5);
        Press("Grumboire");
        // Cell looks the slot's button up on every call instead of once.
        GameObject Cell(int i) => UI_Inventory.instance.invRend.lbh.uiList.items[i].transform.Find("btn").gameObject;
        // The two clicks leave a stack held in hand. The 62 frames at a step of 1 then pass while
        // it is held. Clicking slot 2 puts it down before the save, so all 5 seeds must come back.
        Click(Cell(0));
        Click(Cell(1));
        Frames(62, 1f);
        Click(Cell(2));
        SavedAndLoadedBack(12);
        Assert.Equal(5, InventoryManager.I().playerInventory.HowManyOfThis(Item("CarootSeed")));
    }

    [Fact]
    public void WhatWasDoneBeforeALoad_CountsInThatDaysSummary()
    {
        InPlay();
        Stats.Statistics.I().Log(Stats.ActionType.harvestCrop_specific, 7, Item("Caroot"), 0);
        SavedAndLoadedBack();
        // The clock is put one tick short of morningTick so that the frames after it reach the
        // day's summary, with Cancel pressed on the way.
        GameManager.I().ticksAsFloat = GameManager.morningTick - 1;
        Frames(80);
        Press("Cancel");
        Frames(40);
        // Row 3 of the summary is where the harvest count is expected, and the 7 logged before the
        // save must survive the load.
        Transform row = Opened<UI_DaySummary>().list.uiList.items[3].transform;
        Assert.Equal("Crops harvested: <color=#332B4B>7</color>", row.Find("stat/label/text").GetComponent<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void AfterALoad_ThePlayerHoldsTheHotbarsChosenItem()
    {
        InPlay();
        InventoryManager.I().playerInventory.Add(Item("CarootSoup"), 3);
        SavedAndLoadedBack();
        // One child under the hand means the selected hotbar item was put back in the player's
        // hand after the load.
        Assert.Equal(1, Player.instance.hand.childCount);
    }
}
