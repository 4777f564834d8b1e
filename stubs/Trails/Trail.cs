/*
 * Stand-in for the PigeonCoopToolkit trail renderer: nothing is drawn. Each frame the trail
 * records its object's position and drops points older than TrailData.Lifetime; Translate shifts
 * the recorded points. Points is read by the host.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    [System.Serializable]
    public class PCTrailRendererData
    {
        public float Lifetime = 1;
    }

    public class TrailRenderer_Base : MonoBehaviour
    {
        public PCTrailRendererData TrailData = new PCTrailRendererData();

        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> times = new List<float>();

        public IReadOnlyList<Vector3> Points
        {
            get { return points; }
        }

        public void Translate(Vector3 t)
        {
            for (int i = 0; i < points.Count; i++)
                points[i] += t;
        }

        void LateUpdate()
        {
            while (times.Count > 0 && Time.time - times[0] > TrailData.Lifetime)
            {
                times.RemoveAt(0);
                points.RemoveAt(0);
            }
            points.Add(transform.position);
            times.Add(Time.time);
        }
    }

    public class Trail : TrailRenderer_Base
    {
    }
}
