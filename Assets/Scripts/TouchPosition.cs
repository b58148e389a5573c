/*
 * Lists nine positions that form a three-by-three grid.
 */
using UnityEngine;

public enum TouchPosition
{
    Top,
    Middle,
    Bottom,
    TopLeft,
    TopRight,
    MiddleLeft,
    MiddleRight,
    BottomLeft,
    BottomRight
}
