using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A script that helps to place objects to world space while keeping them on screen all the time.
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasScaler))]
public class StayOnScreenElement : MonoBehaviour
{
    [SerializeField] public bool dontOverlapTargetPos;
    [SerializeField] public bool autoUpdate = false;

    [SerializeField] public RectTransform moveableRectTr;
    [SerializeField] public RectTransform sizeRectTr;

    [SerializeField] public Vector2 additionalSizing;
    [SerializeField] public Vector2 padding;
    [SerializeField] public Vector2 offset;

    public Canvas mCachedCanvas;
    public CanvasScaler mCachedScaler;

    Vector3 targetPos;

    void Awake()
    {
        mCachedCanvas = GetComponent<Canvas>();
        mCachedScaler = GetComponent<CanvasScaler>();
        targetPos = moveableRectTr.position;
    }

    public void UpdatePositionWorldCam(Vector3 worldPos)
    {
        // Projects through the main world camera; the UI-camera version is used for auto-update.
        UpdatePosition(worldPos, ManagerSingleton<UIManager>.instance.mainCamera);
    }

    public void UpdatePositionUICam(Vector3 worldPos)
    {
        targetPos = worldPos;
        UpdatePosition(worldPos, ManagerSingleton<UIManager>.instance.UICam());
    }

    /// <summary>
    /// A null camera means targetPos is already in screen space and is passed on unchanged.
    /// </summary>
    public void UpdatePosition(Vector3 targetPos, Camera cam, bool clamp=true)
    {
        if (cam != null)
        {
            targetPos = cam.WorldToScreenPoint(targetPos);
        }
        HelperMonkey.StayOnScreen(mCachedCanvas, mCachedScaler, moveableRectTr, sizeRectTr, targetPos, offset, padding, additionalSizing, clamp, dontOverlapTargetPos);
    }

    private void Update()
    {
        if (autoUpdate)
        {
            // Auto-update follows the last position given to UpdatePositionUICam, at first the
            // one captured in Awake.
            UpdatePositionUICam(targetPos);
        }
    }
}
