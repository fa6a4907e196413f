/*
 * Serializable spawn settings: one block for bugs on fixed spawn points and one for moving
 * enemies, each with timing and bee chance.
 */
using System;
using GarbeRix;

namespace GarbeRix
{
    [Serializable]
    public class SpawnDescription
    {
        public BugConfig Bug;
        public MovingEnemyConfig MovingEnemy;
    }

    [Serializable]
    public class MovingEnemyConfig
    {
        public float BeeProbability = 0.25f;
        public float FirstSpawnTime = 7;
        public float IncreaseSpeedStep = 1;
        public float MaxSpeed = 5;
        public float SpawnInterval = 7;
        public float StartSpeed = 1;
    }

    [Serializable]
    public class BugConfig
    {
        /// <summary>
        /// Chance from 0 to 1 that a spawn is a bee; StaticSpawnLogic compares it with
        /// Random.value.
        /// </summary>
        public float BeeProbability = 0.25f;
        public int MaxAmount = 3;
        public float SpawnInterval = 5;
        public float StartLifeTime = 10;
    }
}
