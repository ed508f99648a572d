// Stand-in for NGUI's layout pieces (UIPanel, UIAnchor, UIGrid, UIScrollView, UIDragScrollView, UICenterOnChild); NGUI is not available here.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public Vector2 clipCenter;   // clip region, in panel space; zero size means no clipping
    public Vector2 clipSize;
    public Vector2 clipOffset;

    /// <summary>
    /// A positive clip width alone selects the clip size here, where NGUI decides by the panel's
    /// clipping mode; otherwise the whole screen is the view size.
    /// </summary>
    public Vector2 GetViewSize()
    {
        if (clipSize.x > 0f) return clipSize;
        return new Vector2(Screen.width, Screen.height);
    }
}

// Keeps its object at a side of the screen (UI space, origin at the screen centre).
public class UIAnchor : MonoBehaviour
{
    public enum Side { Top, Center, Bottom }

    public Side side = Side.Center;
    public Vector2 relativeOffset;

    void Update()
    {
        float y = side == Side.Top ? 0.5f : (side == Side.Bottom ? -0.5f : 0f);
        transform.localPosition = new Vector3(relativeOffset.x * Screen.width, (y + relativeOffset.y) * Screen.height, transform.localPosition.z);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    public void Reposition()
    {
        List<Transform> listChild = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) listChild.Add(t);
        }
        if (sorted) listChild.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < listChild.Count; i++)
        {
            int iLine = maxPerLine > 0 ? i / maxPerLine : 0;
            int iPos = maxPerLine > 0 ? i % maxPerLine : i;
            float z = listChild[i].localPosition.z;
            listChild[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(iPos * cellWidth, -iLine * cellHeight, z)
                : new Vector3(iLine * cellWidth, -iPos * cellHeight, z);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIScrollBar verticalScrollBar;
}

public class UIDragScrollView : MonoBehaviour { }

// Moves the panel above so that the child nearest the panel's centre sits at the centre, then calls onFinished.
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnFinished();
    public OnFinished onFinished;
    bool isPending;

    void OnEnable() { isPending = true; }

    void Update()
    {
        if (isPending) { isPending = false; Recenter(); }
    }

    public void Recenter()
    {
        Transform tPanel = transform;
        UIPanel panel = null;
        while (tPanel != null && (panel = tPanel.GetComponent<UIPanel>()) == null) tPanel = tPanel.parent;
        if (panel == null) return;
        Vector2 v2Center = panel.clipCenter + panel.clipOffset;
        Vector2 v2Best = v2Center;
        float fMin = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            Vector3 v3 = Vector3.zero;
            for (Transform t = child; t != null && t != tPanel; t = t.parent) v3 += t.localPosition;
            float dx = v3.x - v2Center.x, dy = v3.y - v2Center.y;
            if (dx * dx + dy * dy < fMin) { fMin = dx * dx + dy * dy; v2Best = new Vector2(v3.x, v3.y); }
        }
        if (fMin == float.MaxValue) return;
        Vector2 v2Off = v2Best - v2Center;
        // The panel jumps into place at once and onFinished runs within this same call, unlike
        // NGUI, which springs the panel over several frames and calls onFinished when the spring
        // stops.
        tPanel.localPosition -= new Vector3(v2Off.x, v2Off.y, 0f);
        panel.clipOffset += v2Off;
        if (onFinished != null) onFinished();
    }
}
