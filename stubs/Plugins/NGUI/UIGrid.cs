// Replacement for NGUI's UIGrid and UITable: Reposition lays the (active) children out in cells or rows.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    // The game's grids order their children by name (items are named 000, 001, ...).
    public Sorting sorting = Sorting.Alphabetic;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    bool mReposition = false;

    // Asks for a Reposition on the next frame.
    public bool repositionNow
    {
        get { return mReposition; }
        set { if (value) { mReposition = true; enabled = true; } }
    }

    void Start() { Reposition(); enabled = false; }

    void Update() { if (mReposition) Reposition(); enabled = false; }

    // Places child n at column x, row y (cellWidth * x, -cellHeight * y), starting a new line after maxPerLine children.
    public void Reposition()
    {
        mReposition = false;
        int x = 0, y = 0;
        foreach (Transform t in NGUITools.GetChildren(transform, hideInactive, sorting == Sorting.Alphabetic))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic }

    // The game's table (the chat list) is one column of rows ordered by name.
    public int columns = 1;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.Alphabetic;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    void Start() { Reposition(); enabled = false; }

    void Update() { Reposition(); enabled = false; }

    // Lays the children out in rows of `columns` (0: one row), each cell as wide as its column's widest child and
    // as tall as its row's tallest, a child's size being the box around the widgets under it.
    public void Reposition()
    {
        List<Transform> list = NGUITools.GetChildren(transform, hideInactive, sorting == Sorting.Alphabetic);
        int n = list.Count;
        Vector4[] b = new Vector4[n];
        int cols = columns > 0 ? columns : n;
        float[] colW = new float[System.Math.Max(cols, 1)];
        float[] rowH = new float[n / System.Math.Max(cols, 1) + 1];
        for (int i = 0; i < n; ++i)
        {
            b[i] = WidgetBounds(list[i]);
            colW[i % cols] = Mathf.Max(colW[i % cols], b[i].z - b[i].x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], b[i].w - b[i].y);
        }
        float xOffset = 0f, yOffset = 0f;
        for (int i = 0; i < n; ++i)
        {
            Transform t = list[i];
            Vector3 pos = t.localPosition;
            pos.x = xOffset - b[i].x + padding.x;
            pos.y = direction == Direction.Down ? -yOffset - b[i].w - padding.y : yOffset - b[i].y + padding.y;
            t.localPosition = pos;
            xOffset += colW[i % cols] + padding.x * 2f;
            if ((i + 1) % cols == 0)
            {
                xOffset = 0f;
                yOffset += rowH[i / cols] + padding.y * 2f;
            }
        }
    }

    // The box (xMin, yMin, xMax, yMax) around the active widgets under t, in t's own space (a widget is centred on its position).
    static Vector4 WidgetBounds(Transform t)
    {
        bool any = false;
        float xMin = 0f, xMax = 0f, yMin = 0f, yMax = 0f;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
        {
            Vector3 p = Vector3.zero;
            for (Transform c = w.transform; c != null && c != t; c = c.parent) p += c.localPosition;
            float l = p.x - w.width * 0.5f, r = p.x + w.width * 0.5f, bo = p.y - w.height * 0.5f, to = p.y + w.height * 0.5f;
            if (!any) { xMin = l; xMax = r; yMin = bo; yMax = to; any = true; }
            else { xMin = Mathf.Min(xMin, l); xMax = Mathf.Max(xMax, r); yMin = Mathf.Min(yMin, bo); yMax = Mathf.Max(yMax, to); }
        }
        return new Vector4(xMin, yMin, xMax, yMax);
    }
}
