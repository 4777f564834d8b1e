/*
 * Base of the screens GameManager switches between. The camera moves to ScenePosition and
 * StartScene runs on each visit. A scene takes no input unless a subclass lists IInput again with
 * its own methods.
 */
using UnityEngine;

public class Scene : MonoBehaviour, IInput
{
    public Vector3 ScenePosition;

    public virtual void StartScene()
    {
    }

    void IInput.OnMouseDown(Vector3 mouseposition)
    {
    }

    void IInput.OnMouse(Vector3 mouseposition, Vector2 delta)
    {
    }

    void IInput.OnMouseUp(Vector3 mouseposition, MouseState mousestate)
    {
    }

    void IInput.BackPress()
    {
    }
}
