using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// A route across the pond: one random point is taken on each segment, in order.
    /// </summary>
    [System.Serializable]
    public class LineSegmentsCollection
    {
        public List<LineSegment> Segments = new List<LineSegment>();

        public Vector3[] GetRandomPoints()
        {
            var points = new Vector3[Segments.Count];
            for (int i = 0; i < Segments.Count; i++)
            {
                points[i] = Vector3.Lerp(Segments[i].Start, Segments[i].End, Random.value);
            }

            return points;
        }

        [System.Serializable]
        public class LineSegment
        {
            public Vector3 Start;
            public Vector3 End;
        }
    }
}
