/*
 * Polls the left mouse button each frame and forwards press, drag and release to the current
 * IInput receiver in world coordinates, plus Escape as BackPress. A press counts as CLICK until
 * the pointer drifts more than clickRadius horizontally, after which it counts as MOVE, and that
 * state is passed on release. Setting mousestate to BLOCK suppresses mouse forwarding. GameEditor
 * is sent every press as well.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
    
	public static InputManager intance;

	public IInput inputreceived;


    public static float clickRadius = 0.1f;
    public Vector2 delta;

    public MouseState mousestate;
    private Vector2 lastmouseposition;
    Vector2 pointerPosition;
    float startPosition;
    public GameEditor editor;
	void Awake()
	{
		intance = this;
	}
	void Update()
    {
        // BLOCK stops only mouse events; Escape below is still handled.
        if (mousestate != MouseState.BLOCK)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mousestate = MouseState.CLICK;
                lastmouseposition = GetWorldPosition(Input.mousePosition);
                if (inputreceived != null)
                {
                    inputreceived.OnMouseDown(lastmouseposition);
                }
                startPosition = lastmouseposition.x;
                // The editor gets every press, whatever the current receiver is.
                editor.OnMouseDown(lastmouseposition);
            }
            else if (Input.GetMouseButton(0))
            {
                pointerPosition = GetWorldPosition(Input.mousePosition);
                delta = pointerPosition - lastmouseposition;
                if (inputreceived != null)
                {
                    inputreceived.OnMouse(pointerPosition, delta);
                }
                lastmouseposition = pointerPosition;
                // A per-frame step or the total horizontal drift from the press point above 0.1
                // marks a drag, e.g. a press at x = 1.0 with the pointer now at 1.15 becomes MOVE;
                // vertical motion alone never does.
                if (Mathf.Abs(delta.x) > clickRadius || Mathf.Abs(startPosition - pointerPosition.x) > clickRadius)
                {
                    mousestate = MouseState.MOVE;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                pointerPosition = GetWorldPosition(Input.mousePosition);
                if (inputreceived != null)
                {
                    inputreceived.OnMouseUp(pointerPosition, mousestate);
                }
                delta = pointerPosition - lastmouseposition;
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape) && inputreceived!=null)
        {
            inputreceived.BackPress();
        }
	}

	Vector2 GetWorldPosition(Vector3 mouseposition)
	{
		// The result goes through the main camera, and the Vector2 return drops its z.
		return Camera.main.ScreenToWorldPoint(mouseposition);
	}

	public void SetInputReceiver(IInput receiver)
	{
		inputreceived = receiver;
	}
}
