/*
 * Stand-in for Unity's 2D physics as far as the game uses it: box colliders and point queries.
 * A box is axis-aligned, centred on the position, size * |lossyScale|.
 */
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public bool OverlapPoint(Vector2 point)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            float cx = p.x, cy = p.y;
            float hw = size.x * Math.Abs(s.x) / 2f, hh = size.y * Math.Abs(s.y) / 2f;
            return point.x >= cx - hw && point.x <= cx + hw && point.y >= cy - hh && point.y <= cy + hh;
        }
    }

    public static class Physics2D
    {
        // Of the enabled box colliders on active objects that contain the point, the one with the
        // lowest world z (ties: the latest created).
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            float bestZ = 0f;
            foreach (BoxCollider2D c in Engine.FindAll<BoxCollider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || !c.OverlapPoint(point))
                    continue;
                float z = c.transform.position.z;
                if ((object)best == null || z < bestZ || (z == bestZ && c.instanceId > best.instanceId))
                {
                    best = c;
                    bestZ = z;
                }
            }
            return best;
        }
    }
}
