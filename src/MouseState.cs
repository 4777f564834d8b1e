/*
 * How a pointer release is classified when passed to IInput.OnMouseUp; CLICK is 0 and so the
 * default.
 */
using UnityEngine;

public enum MouseState
{
    CLICK = 0,
    MOVE,
    BLOCK
}
