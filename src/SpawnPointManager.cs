/*
 * Scene references for bug spawn points, frog start positions and path views.
 */
using UnityEngine;

namespace GarbeRix
{
    public class SpawnPointManager : MonoBehaviour
    {
        public BugsSpawnPoints BugsSpawnPoints;
        public Transform[] FrogPositions;
        public LineSegmentsCollectionView[] Paths = new LineSegmentsCollectionView[0];
    }
}
