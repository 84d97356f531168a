/*
 * Builds bare RectTransforms to test two layout helpers. MyContentSizeFitter sizes a box from its
 * children or to match another rect. ModifiedScrollRect scrolls its content to bring a selected
 * item into view. EngineLoop.Step advances one frame, so work done in Update or held until the
 * next frame can be checked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UIFitTests : EngineTest
{
    /// <summary>
    /// With a parent, the rect is attached keeping its local values, since worldPositionStays is
    /// false.
    /// </summary>
    static RectTransform Rect(string name, Transform parent)
    {
        var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        if (parent != null) rt.SetParent(parent, false);
        return rt;
    }

    /// <summary>
    /// A 300 by 50 box whose fitter adds 10 units below its content.
    /// </summary>
    static MyContentSizeFitter Fitter(out RectTransform box)
    {
        box = Rect("box", null);
        box.sizeDelta = new Vector2(300, 50);
        var fitter = box.gameObject.AddComponent<MyContentSizeFitter>();
        fitter.lowerPadding = 10;
        return fitter;
    }

    [Fact]
    public void MyContentSizeFitter_Resize_WaitsAFrame_ThenFitsTheHeightToTheLastActiveChild()
    {
        var fitter = Fitter(out RectTransform box);
        var first = Rect("first", box);
        first.anchoredPosition = new Vector2(0, -60);
        first.sizeDelta = new Vector2(100, 40);
        var last = Rect("last", box);
        last.anchoredPosition = new Vector2(0, -120);
        last.sizeDelta = new Vector2(100, 40);
        Rect("ignored", box).gameObject.AddComponent<LayoutElement>().ignoreLayout = true;
        Rect("hidden", box).gameObject.SetActive(false);

        fitter.Resize();
        // Right after Resize the height is unchanged; the fit happens on the next frame.
        Assert.Equal(50f, box.sizeDelta.y);
        EngineLoop.Step(0.1f);

        // Height 170: the last active child's top is 120 down and it is 40 tall, 160, plus 10
        // padding. The ignored and inactive children don't count, and the width stays 300.
        Assert.Equal(new Vector2(300, 170), box.sizeDelta);
    }

    [Fact]
    public void MyContentSizeFitter_MatchesAnotherRectEachFrame_ClampedPerAxis_AndWithNoChildrenHasNoHeight()
    {
        var fitter = Fitter(out RectTransform box);
        var other = Rect("other", null);
        other.sizeDelta = new Vector2(500, 80);
        fitter.matchThis = other;
        fitter.matchThis_padding = new Vector2(20, 20);
        fitter.clampSize = true;
        fitter.sizeToClampTo = new Vector2(400, 400);

        EngineLoop.Step(0.1f);
        // Width 500 + 20 is clamped to 400; height 80 + 20 = 100 is under the clamp.
        Assert.Equal(new Vector2(400, 100), box.sizeDelta);

        fitter.matchThis = null;
        fitter.Resize(false);
        // With nothing to match and no children the height drops to 0 while the width keeps 400.
        Assert.Equal(new Vector2(400, 0), box.sizeDelta);
    }

    [Fact]
    public void ModifiedScrollRect_ScrollsOnlyASelectionInsideIt_IntoView()
    {
        var events = new GameObject("events").AddComponent<EventSystem>();
        var scroll = Rect("scroll", null).gameObject.AddComponent<ModifiedScrollRect>();
        scroll.transform.localScale = Vector3.one * 2;
        scroll.viewport = Rect("viewport", scroll.transform);
        scroll.viewport.sizeDelta = new Vector2(200, 100);
        scroll.content = Rect("content", scroll.viewport);
        var item = Rect("item", scroll.content);
        (item.anchoredPosition, item.sizeDelta) = (new Vector2(0, -120), new Vector2(100, 40));
        var outside = Rect("outside", null);

        events.SetSelectedGameObject(outside.gameObject);
        EngineLoop.Step(0.1f);
        // A selection outside the scroll rect leaves the content where it is.
        Assert.Equal(Vector2.zero, scroll.content.anchoredPosition);

        events.SetSelectedGameObject(item.gameObject);
        EngineLoop.Step(0.1f);
        // Selecting the item below the viewport moves the content up by 90.
        Assert.Equal(new Vector2(0, 90), scroll.content.anchoredPosition);
        EngineLoop.Step(0.1f);
        // A further frame keeps it there, so the scroll doesn't repeat or drift.
        Assert.Equal(new Vector2(0, 90), scroll.content.anchoredPosition);
    }
}
