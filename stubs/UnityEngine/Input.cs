/*
 * Stand-in for Unity's Input and Camera: the host feeds the mouse and keys (SetMouse, PressKey),
 * Engine.Step turns them into this frame's state; an orthographic camera maps screen pixels to
 * the world and back.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public static class Input
    {
        static bool pressed, held, down, up;
        static List<KeyCode> pendingKeys = new List<KeyCode>();
        static List<KeyCode> keys = new List<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        // Host-facing: where the pointer is (screen pixels) and whether button 0 is held; the
        // down/up edges show at the next Engine.Step and last that frame.
        public static void SetMouse(Vector3 screenPos, bool pressed)
        {
            mousePosition = screenPos;
            Input.pressed = pressed;
        }

        // Host-facing: the key is down (GetKeyDown) during the next frame only.
        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void NextFrame()
        {
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            keys = pendingKeys;
            pendingKeys = new List<KeyCode>();
        }

        internal static void Clear()
        {
            pressed = held = down = up = false;
            mousePosition = Vector3.zero;
            pendingKeys.Clear();
            keys.Clear();
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.FindAll<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        // Orthographic, looking down +z without rotation; z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((position.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                ((position.y - c.y) / orthographicSize + 1f) / 2f * Screen.height,
                position.z - c.z);
        }
    }
}
