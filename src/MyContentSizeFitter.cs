/*
 * Sizes its RectTransform in one of two ways. With matchThis set, it takes that rect's size plus
 * padding. Otherwise its height reaches the bottom of the last active child that layout does not
 * ignore, plus lowerPadding. Either way the result may then be clamped. In the editor only the
 * match runs each frame. In play mode, setting refresh runs a Resize one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MyContentSizeFitter : MonoBehaviour
{
    public bool refresh;
    public float lowerPadding;
    public RectTransform matchThis;
    public Vector2 matchThis_padding;
    public bool clampSize;
    public Vector2 sizeToClampTo;


    public void Resize(bool waitOneFrame = true)
    {
        // A coroutine cannot start on an inactive GameObject, so an inactive fitter resizes at
        // once instead of waiting a frame.
        if (waitOneFrame && gameObject.activeInHierarchy)
        {
            StartCoroutine(WaitOneFrame());
            return;
        }
        if (matchThis)
        {
            MatchRect();
            ClampSize(transform as RectTransform);
            return;
        }
        var lastKid = LastActiveChild();
        Vector2 newSize = ((RectTransform)transform).sizeDelta;
        if (lastKid != null)
        {
            // Example: a last child at anchored y of -120 and 40 tall, with lowerPadding 10, gives
            // a height of 170.
            newSize.y = -lastKid.anchoredPosition.y + lastKid.sizeDelta.y + lowerPadding;
        }
        else
        {
            // With no qualifying child the height becomes 0; the width is kept.
            newSize.y = 0f;
        }
        ((RectTransform)transform).sizeDelta = newSize;
        ClampSize(transform as RectTransform);
    }

    void ClampSize(RectTransform box)
    {
        if (!clampSize) return;
        // Each axis is held between 0 and sizeToClampTo.
        box.sizeDelta = new Vector2(Mathf.Clamp(box.sizeDelta.x, 0f, sizeToClampTo.x), Mathf.Clamp(box.sizeDelta.y, 0f, sizeToClampTo.y));
    }

    void MatchRect()
    {
        ((RectTransform)transform).sizeDelta = new Vector2(matchThis.rect.width + matchThis_padding.x, matchThis.rect.height + matchThis_padding.y);
    }

    IEnumerator WaitOneFrame()
    {
        yield return null;
        Resize(false);
    }

    RectTransform LastActiveChild()
    {
        int children = transform.childCount;
        Transform last = null;
        for (int i = 0; i < children; i++)
        {
            // Later siblings overwrite earlier ones, so the last qualifying child in sibling order
            // wins. The test uses activeSelf, not activeInHierarchy.
            if (transform.GetChild(i).gameObject.activeSelf && !LayoutIgnore(transform.GetChild(i)))
            {
                last = transform.GetChild(i);
            }
        }
        // Returns null if that child has no RectTransform or if no child qualifies.
        return last as RectTransform;
    }

    bool LayoutIgnore(Transform t)
    {
        var l = t.GetComponent<LayoutElement>();
        if (l == null) return false;

        return l.ignoreLayout;
    }

    // Update is called once per frame
    public void Update ()
    {
		// Runs in the editor because of ExecuteInEditMode; only the match is kept up to date
		// there.
		if (!Application.isPlaying)
        {
            MatchRectIfApplicable();
            return;
        }
        if (refresh)
        {
            refresh = false;
            Resize();
        }
        // Matching also runs every play frame, so a matched size follows matchThis.
        MatchRectIfApplicable();
    }

    void MatchRectIfApplicable()
    {
        if (matchThis)
        {
            MatchRect();
            ClampSize(transform as RectTransform);
        }
    }

    public static void RefitThese(MyContentSizeFitter[] fitters)
    {
        for (int i = 0; i < fitters.Length; i++)
        {
            // Each fitter uses the default one-frame wait.
            fitters[i].Resize();
        }
    }
}
