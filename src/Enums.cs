/*
 * Shared enums for mouse axes, adjustable targets and touch anchors, plus a struct that pairs an
 * index, a distance and a name.
 */
using UnityEngine;

public enum MouseCodeEnum { None, ScrollWheel, X, Y }

internal struct casthit
{
    public int index;
    public float distance;
    public string name;

}
public enum TargetEnum { Height, Distance, PanX, PanY, Pivot }

public enum TouchPosition { Top, Middle, Bottom, TopLeft, TopRight, MiddleLeft, MiddleRight, BottomLeft, BottomRight, FreeStyle };
