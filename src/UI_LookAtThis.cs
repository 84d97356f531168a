/*
 * Positions a highlight circle, either over a given RectTransform each frame or at a fixed
 * position given in 1920 by 1080 coordinates. The panel can also recolour and resize it, and it
 * can be closed from anywhere through the recorded instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LookAtThis : UI_Panel, IRecordInstance
{
    public static UI_LookAtThis instance;

    public RectTransform circle;
    public RectTransform match;
    public bool matchTransform;
    public Vector3 matchPosition;
    public CanvasGroup canvasAlpha;


    public void RecordInstance()
    {
        instance = this;
    }
    public void MatchThis(RectTransform anchor)
    {
        match = anchor;
        matchTransform = true;
    }
    private void Update()
    {
        // The z of the anchored position is zeroed after each move so the circle stays in the
        // canvas plane.
        if (match != null && matchTransform)
        {
            circle.transform.position = match.transform.position;
            circle.anchoredPosition3D = new Vector3(circle.anchoredPosition3D.x, circle.anchoredPosition3D.y, 0f);
        }    
        else
        {
            var cam = ManagerSingleton<UIManager>.instance.UICam();
            // The position is taken in a 1920 by 1080 space: (960, 540) becomes viewport (0.5,
            // 0.5), which is the screen centre.
            var pos = new Vector3(matchPosition.x / 1920f, matchPosition.y / 1080f);
            circle.transform.position = cam.ScreenToWorldPoint(cam.ViewportToScreenPoint(pos));
            Vector3 v = circle.anchoredPosition3D;
            v.z = 0f;
            circle.anchoredPosition3D = v;
        }
    }
    public static void CloseIfOpen()
    {
        if (instance == null)
        {
            return;
        }

        // Nothing happens while a close is already under way, so BeginClose is not called twice.
        if (instance.closing)
        {
            return;
        }
        instance.BeginClose();
    }

    /// <summary>
    /// Every child Image gets the colour, and the size goes to the child SinScaleAnimate's offset.
    /// </summary>
    public void OverrideSizeAndColour(Color color, float size, float alpha=0.4f)
    {
        var images = GetComponentsInChildren<Image>();
        foreach (var item in images)
        {
            item.color = color;
        }
        GetComponentInChildren<SinScaleAnimate>().offset = size;
        canvasAlpha.alpha = alpha;
    }
}
