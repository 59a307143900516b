// Stand-in for NGUI: UIGrid, UITable, SpringPanel, UICenterOnChild.
using System;
using System.Collections.Generic;
using UnityEngine;

static class NGUILayoutUtil
{
    /// <summary>The children to lay out: active ones only when hideInactive, sorted by name when sorted.</summary>
    public static List<Transform> Children(Transform t, bool hideInactive, bool sorted)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }
}

/// <summary>Lays its children out in cells of cellWidth x cellHeight (rows of maxPerLine, 0 = one line) on Start and when repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in NGUILayoutUtil.Children(transform, hideInactive, sorted))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>
/// Lays its children out as a table, left to right and top down in `columns` columns (0 = one row),
/// each column as wide and each row as tall as its largest child; a child's size is that of the
/// largest widget in it. Runs on Start and when repositionNow is set.
/// </summary>
public class UITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        List<Transform> list = NGUILayoutUtil.Children(transform, hideInactive, sorted);
        int cols = columns > 0 ? Math.Min(columns, Math.Max(1, list.Count)) : Math.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        float[] colW = new float[cols], rowH = new float[Math.Max(1, rows)];
        Vector2[] size = new Vector2[list.Count];
        for (int i = 0; i < list.Count; ++i)
        {
            foreach (UIWidget w in list[i].GetComponentsInChildren<UIWidget>())
                size[i] = new Vector2(Math.Max(size[i].x, w.width), Math.Max(size[i].y, w.height));
            colW[i % cols] = Math.Max(colW[i % cols], size[i].x);
            rowH[i / cols] = Math.Max(rowH[i / cols], size[i].y);
        }
        for (int i = 0; i < list.Count; ++i)
        {
            float x = padding.x, y = -padding.y;
            for (int c = 0; c < i % cols; ++c) x += colW[c] + padding.x * 2f;
            for (int r = 0; r < i / cols; ++r) y -= rowH[r] + padding.y * 2f;
            list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
        }
    }
}

/// <summary>
/// Springs a panel's localPosition toward `target`, a little each frame (Time.deltaTime), moving its
/// clipOffset the opposite way so the content scrolls; disables itself and calls onFinished on arrival.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        Vector3 after = before + (target - before) * (1f - (float)Math.Exp(-strength * Time.deltaTime));
        bool done = (target - after).magnitude < 0.01f;
        if (done) after = target;
        t.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}

/// <summary>
/// Centres the panel above it on one of its children (the one nearest the panel's centre for Recenter),
/// through SpringPanel, and reports it by onCenter. NGUI does this when a drag of the list ends; the
/// stand-in has no drag, so the host or a test calls Recenter or CenterOn.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    UIPanel FindPanel()
    {
        for (Transform t = transform.parent; t != null; t = t.parent)
        {
            UIPanel p = t.GetComponent<UIPanel>();
            if (p != null) return p;
        }
        return null;
    }

    /// <summary>Where the child sits relative to the centre of the panel's clipping window.</summary>
    static Vector3 OffsetInPanel(UIPanel panel, Transform child)
    {
        Vector3 local = panel.transform.InverseTransformPoint(child.position);
        return new Vector3(local.x - panel.clipOffset.x, local.y - panel.clipOffset.y, 0f);
    }

    public void Recenter()
    {
        UIPanel panel = FindPanel();
        if (panel == null) return;
        Transform best = null;
        float bestDist = float.MaxValue;
        foreach (Transform c in NGUILayoutUtil.Children(transform, true, false))
        {
            float d = OffsetInPanel(panel, c).sqrMagnitude;
            if (d < bestDist) { bestDist = d; best = c; }
        }
        if (best != null) CenterOn(best);
    }

    public void CenterOn(Transform target)
    {
        UIPanel panel = FindPanel();
        if (panel == null || target == null) return;
        Transform pt = panel.transform;
        SpringPanel.Begin(pt.gameObject, pt.localPosition - OffsetInPanel(panel, target), springStrength).onFinished = onFinished;
        mCenteredObject = target.gameObject;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}
