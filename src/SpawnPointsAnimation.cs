/*
 * Init creates one lily per bug spawn point from the skin set and attaches each to its point.
 */
using UnityEngine;

namespace GarbeRix
{
    public class SpawnPointsAnimation : IInitializable
    {
        private readonly SkinDescription _skinDescription;
        private readonly SpawnPointManager _spawnPointManager;

        public SpawnPointsAnimation(SpawnPointManager spawnPointManager, SkinDescription skinDescription)
        {
            _spawnPointManager = spawnPointManager;
            _skinDescription = skinDescription;
        }

        public void Init()
        {
            var redLily = _skinDescription.RedLily;
            var greenLily = _skinDescription.GreenLily;
            var spawnPoints = _spawnPointManager.BugsSpawnPoints.SpawnPoints;
            for (int i = 0; i < spawnPoints.Length; i++)
            {
                var point = spawnPoints[i];
                // Even indices get the red lily and odd ones green, e.g. points 0, 1, 2 get red,
                // green, red.
                var lily = Object.Instantiate(i % 2 == 0 ? redLily : greenLily);
                point.Init(lily);
            }
        }
    }
}
