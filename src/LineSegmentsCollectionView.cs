/*
 * Attaches a route of line segments to a scene object.
 */
using UnityEngine;

namespace GarbeRix
{
    public class LineSegmentsCollectionView : MonoBehaviour
    {
        public LineSegmentsCollection LineSegmentsCollection = new LineSegmentsCollection();
    }
}
