// Stand-in for NGUI's panels and layouts (NGUI): UIPanel, UIScrollView, SpringPanel, UIWrapContent, UIWidgetContainer, UIGrid.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    public Vector2 clipOffset;
}

/// <summary>
/// Sits beside a UIPanel and scrolls vertically. Scrolling moves the panel and its clip the opposite
/// ways, as NGUI does, and lets the UIWrapContent beneath re-lay its pooled items.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    // How far the content has been scrolled down from its start.
    internal float offset;

    public void ResetPosition()
    {
        Scroll(-offset);
    }

    public void Scroll(float delta)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector3 p = panel.transform.localPosition;
        Vector2 clip = panel.clipOffset;
        p.y += delta;
        clip.y -= delta;
        panel.transform.localPosition = p;
        panel.clipOffset = clip;
        offset += delta;
        foreach (UIWrapContent wrap in gameObject.GetComponentsInChildren<UIWrapContent>(true))
        {
            wrap.WrapContent();
        }
    }
}

public class SpringPanel : MonoBehaviour
{
}

/// <summary>
/// Reuses its children as the rows of a long list. Row k from the top sits k * itemSize down, and its
/// real index is -k, as in NGUI's vertical lists.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    void Start()
    {
        SortBasedOnScrollMovement();
    }

    public void SortBasedOnScrollMovement()
    {
        WrapContent();
    }

    /// <summary>
    /// Gives each child the row it shows at the scroll view's offset and calls onInitializeItem for
    /// it; when minIndex &lt; maxIndex, children whose row is outside [minIndex, maxIndex] are hidden.
    /// </summary>
    public void WrapContent()
    {
        UIScrollView scroll = null;
        for (Transform t = transform; t != null && scroll == null; t = t.parent)
        {
            scroll = t.GetComponent<UIScrollView>();
        }
        if (scroll == null)
        {
            return;
        }
        int n = transform.childCount;
        int first = (int)Math.Floor(scroll.offset / itemSize);
        for (int k = first; k < first + n; k++)
        {
            int wrapIndex = (k % n + n) % n;
            Transform child = transform.GetChild(wrapIndex);
            Vector3 p = child.localPosition;
            child.localPosition = new Vector3(p.x, -k * itemSize, p.z);
            int realIndex = -k;
            bool inRange = minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex);
            if (minIndex < maxIndex)
            {
                child.gameObject.SetActive(inRange);
            }
            if (inRange && onInitializeItem != null)
            {
                onInitializeItem(child.gameObject, wrapIndex, realIndex);
            }
        }
    }
}

public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>
/// Lays its active children out in one row (Horizontal) or one column (Vertical).
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform.children)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(i * cellWidth, 0f, z)
                : new Vector3(0f, -i * cellHeight, z);
            i++;
        }
    }
}
