using UnityEngine;

/// <summary>
/// Receives pointer input in press, drag-with-delta and release phases, where release carries a
/// MouseState, plus a back-button press.
/// </summary>
public interface IInput
{
    void OnMouseDown(Vector3 mouseposition);
    void OnMouse(Vector3 mouseposition, Vector2 delta);
    void OnMouseUp(Vector3 mouseposition,MouseState mousestate);
    void BackPress();
}
