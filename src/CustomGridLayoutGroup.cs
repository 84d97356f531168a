/*
 * Places active child RectTransforms on a repeating pattern. Child i goes to positions[i mod
 * count] plus totalOffset, plus groupOffset times the number of completed repeats. repeatEight
 * does nothing unless there are exactly eight positions. Layout happens only when UpdateGrid is
 * called, or every 0.1 s of unscaled time while the debug flag is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomGridLayoutGroup : MonoBehaviour
{

    private Transform _transform;

    public Vector2 totalOffset;

    public GridMode gridMode;
    public Vector2[] positions;
    public Vector2 groupOffset;
    public enum GridMode
    {
        repeatEight,
        customList
    }

    void Awake()
    {
        _transform = transform;
    }

    public void UpdateGrid()
    {
        if (positions == null || positions.Length == 0) return;

        var active = new List<RectTransform>();
        for (int i = 0; i < _transform.childCount; ++i)
        {
            // Every child is read as a RectTransform, so a child without one would be null here.
            var child = _transform.GetChild(i) as RectTransform;
            if (child.gameObject.activeInHierarchy)
            {
                active.Add(child);
            }
        }

        if (gridMode == GridMode.repeatEight)
        {

            if (positions.Length != 8) return;

            for (int i = 0; i < active.Count; ++i)
            {
                int line = i / 8;
                active[i].anchoredPosition = positions[i % 8] + totalOffset + groupOffset * line;

            }
        }

        if (gridMode == GridMode.customList)
        {
            for (int i = 0; i < active.Count; ++i)
            {
                int line = i / positions.Length;
                active[i].anchoredPosition = positions[i % positions.Length] + totalOffset + groupOffset * line;

            }
        }


    }

    public bool autoUpdateForDebug;

    float lastUpdate;





    void Update()
    {
        // Unscaled time keeps the debug refresh running while the game is paused.
        if (autoUpdateForDebug && Time.unscaledTime > lastUpdate + 0.1f)
        {
            UpdateGrid();
            lastUpdate = Time.unscaledTime;
        }
    }

}
