/*
 * Stand-in for the 2D Toolkit UI pieces the game uses: a layout box with bounds that Reshape
 * widens, and a vertical scrollable area whose Value (0..1) places its content container.
 */
using System;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
    public Vector3 bMin = new Vector3(0, -1, 0);
    public Vector3 bMax = new Vector3(1, 0, 0);

    public Vector3 GetMinBounds()
    {
        return transform.position + bMin;
    }

    public Vector3 GetMaxBounds()
    {
        return transform.position + bMax;
    }

    // dMin and dMax are offsets added to the two corners.
    public void Reshape(Vector3 dMin, Vector3 dMax, bool updateChildren)
    {
        bMin += dMin;
        bMax += dMax;
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    [SerializeField] float contentLength = 1;
    [SerializeField] float visibleAreaLength = 1;
    [SerializeField] float percent;

    public event Action<tk2dUIScrollableArea> OnScroll;

    public float ContentLength
    {
        get { return contentLength; }
        set { contentLength = value; SetContentPosition(); }
    }

    public float VisibleAreaLength
    {
        get { return visibleAreaLength; }
        set { visibleAreaLength = value; SetContentPosition(); }
    }

    // OnScroll is raised only when the clamped value changes.
    public float Value
    {
        get { return percent; }
        set
        {
            value = Mathf.Clamp01(value);
            bool changed = value != percent;
            percent = value;
            SetContentPosition();
            if (changed && OnScroll != null)
                OnScroll(this);
        }
    }

    // Scrolling down lifts the content: local y runs from 0 to the hidden length.
    void SetContentPosition()
    {
        if (contentContainer == null)
            return;
        Vector3 p = contentContainer.transform.localPosition;
        contentContainer.transform.localPosition = new Vector3(p.x, percent * Mathf.Max(0f, contentLength - visibleAreaLength), p.z);
    }
}
