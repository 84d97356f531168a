/*
 * Checks two layout components on bare RectTransforms: a card fan and a slot grid. Hand and Grid
 * add extra children that must be skipped, one named "ignore" and one inactive, so every expected
 * position also proves the skipping. Hand lays out and steps the engine loop itself, while Grid
 * leaves UpdateGrid to each test.
 */
using UnityEngine;
using Xunit;

public class LayoutTests : EngineTest
{
    static RectTransform Child(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return (RectTransform)go.transform;
    }

    static CardSplayer Hand(int cards, out RectTransform[] children)
    {
        var splayer = new GameObject("hand", typeof(RectTransform)).AddComponent<CardSplayer>();
        splayer.rotationAmount = 10f;
        splayer.verticalOffset = 5f;
        splayer.horizontalOffset = 10f;
        children = new RectTransform[cards];
        for (int i = 0; i < cards; i++) children[i] = Child(splayer.transform, "card" + i);
        // If either extra child were counted, the fan's middle would move and every expected value
        // would shift.
        Child(splayer.transform, "ignore");
        Child(splayer.transform, "hidden", false);
        splayer.Refresh();
        EngineLoop.Step(0.1f);
        return splayer;
    }

    [Fact]
    public void CardSplayer_FansAnEvenHand_AboutItsMiddle_SkippingIgnoredAndInactiveCards()
    {
        Hand(4, out RectTransform[] cards);

        // Four cards sit 1.5 and 0.5 steps from the middle, so an offset of 10 gives x of ±15 and
        // ±5. Height and tilt count the inner pair as one step and the outer pair as two, so y is
        // 5 or 10 and the angle ±10 or ±20. The angles read back as 340, 350, 10 and 20 because
        // localEulerAngles stays within 0 to 360.
        float[] x = { -15, -5, 5, 15 }, y = { 10, 5, 5, 10 }, angle = { 340, 350, 10, 20 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(x[i], cards[i].anchoredPosition.x, 3);
            Assert.Equal(y[i], cards[i].anchoredPosition.y, 3);
            Assert.Equal(angle[i], cards[i].localEulerAngles.z, 2);
        }
    }

    [Fact]
    public void CardSplayer_KeepsTheMiddleCardOfAnOddHandFlat()
    {
        Hand(5, out RectTransform[] cards);

        // In a five-card hand the third card is the middle, so it gets no offset or tilt, and its
        // neighbours rise by one verticalOffset of 5.
        Assert.Equal(0f, cards[2].anchoredPosition.x, 3);
        Assert.Equal(0f, cards[2].anchoredPosition.y, 3);
        Assert.Equal(0f, cards[2].localEulerAngles.z, 2);
        Assert.Equal(5f, cards[3].anchoredPosition.y, 3);
        Assert.Equal(5f, cards[1].anchoredPosition.y, 3);
    }

    static CustomGridLayoutGroup Grid(int children, int slots, out RectTransform[] rects)
    {
        var grid = new GameObject("grid", typeof(RectTransform)).AddComponent<CustomGridLayoutGroup>();
        grid.positions = new Vector2[slots];
        for (int i = 0; i < slots; i++) grid.positions[i] = new Vector2(i * 10, 0);
        grid.totalOffset = new Vector2(1, 1);
        grid.groupOffset = new Vector2(0, -100);
        // The inactive child comes first, so the active children keep the order of the rects
        // array.
        Child(grid.transform, "off", false);
        rects = new RectTransform[children];
        for (int i = 0; i < children; i++) rects[i] = Child(grid.transform, "item" + i);
        return grid;
    }

    [Fact]
    public void CustomGridLayoutGroup_RepeatEight_PutsEachActiveChildInItsSlot_RowAfterRow()
    {
        var grid = Grid(10, 8, out RectTransform[] items);

        grid.UpdateGrid();

        // Item 2 takes slot 2: (20, 0) plus totalOffset (1, 1) is (21, 1). Item 9 wraps into the
        // second row of eight at slot 1: (10, 0) + (1, 1) + groupOffset (0, -100) is (11, -99).
        Assert.Equal(new Vector2(21, 1), items[2].anchoredPosition);
        Assert.Equal(new Vector2(11, -99), items[9].anchoredPosition);
    }

    [Fact]
    public void CustomGridLayoutGroup_CustomList_WrapsOnItsOwnLength_WhileRepeatEightNeedsEightSlots()
    {
        var custom = Grid(4, 3, out RectTransform[] items);
        custom.gridMode = CustomGridLayoutGroup.GridMode.customList;
        custom.UpdateGrid();
        // In customList mode the grid wraps after its three slots, so item 3 starts row two: (0,
        // 0) + (1, 1) + (0, -100) is (1, -99). A grid left in its default mode with only three
        // slots moves nothing.
        Assert.Equal(new Vector2(1, -99), items[3].anchoredPosition);

        var wrongCount = Grid(2, 3, out RectTransform[] unmoved);
        wrongCount.UpdateGrid();
        Assert.Equal(Vector2.zero, unmoved[1].anchoredPosition);
    }

    [Fact]
    public void CustomGridLayoutGroup_AutoUpdate_RefreshesOnRealTime_EvenWhilePaused()
    {
        var grid = Grid(2, 8, out RectTransform[] items);
        grid.autoUpdateForDebug = true;
        // Game time is stopped, so the 0.2 second step refreshes the layout only if
        // autoUpdateForDebug runs on real time.
        Time.timeScale = 0f;

        EngineLoop.Step(0.2f);

        Assert.Equal(new Vector2(11, 1), items[1].anchoredPosition);
    }
}
