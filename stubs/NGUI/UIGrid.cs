// Stands in for NGUI's UIGrid: lays its active children out in a row or a column of fixed cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// When true, the grid repositions on its next Update and clears the flag.
    /// </summary>
    public bool repositionNow;

    /// <summary>
    /// Places the active children in sibling order: left to right from x = 0, or top to bottom
    /// from y = 0 going down, one cell apart. Inactive children are skipped.
    /// </summary>
    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            Vector3 pos = child.localPosition;
            if (arrangement == Arrangement.Horizontal)
            {
                pos.x = index * cellWidth;
                pos.y = 0f;
            }
            else
            {
                pos.x = 0f;
                pos.y = -index * cellHeight;
            }
            child.localPosition = pos;
            ++index;
        }
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}
