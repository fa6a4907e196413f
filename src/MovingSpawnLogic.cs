/*
 * Elapsed time is summed from the UpdateTime deltas and compared with a scheduled spawn time. Init
 * must run first, because it sets that schedule and the start speed. Each spawn takes a random
 * path from the spawn point manager and a random point on each of its segments. It then sends a
 * bee or a fly along them at the current speed and plays the matching sound.
 */
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// Sends flies and bees along random routes, one every SpawnInterval, each faster than the
    /// last up to MaxSpeed.
    /// </summary>
    public class MovingSpawnLogic : IUpdatable, IInitializable
    {
        private readonly MovingEnemyConfig _config;
        private readonly EnemyManager _enemies;
        private readonly RunTimeData _runTimeData;
        private readonly SpawnPointManager _spawnPointManager;
        private float _currentSpeed;
        private float _nextSpawnTime;
        private float _timeSinceStart;

        public MovingSpawnLogic(MovingEnemyConfig config, EnemyManager enemies,
            SpawnPointManager spawnPointManager, RunTimeData runTimeData)
        {
            _config = config;
            _enemies = enemies;
            _spawnPointManager = spawnPointManager;
            _runTimeData = runTimeData;
        }

        public void Init()
        {
            _timeSinceStart = 0;
            _nextSpawnTime = _config.FirstSpawnTime;
            _currentSpeed = _config.StartSpeed;
        }

        public void UpdateTime(float delta)
        {
            _timeSinceStart += delta;
            // While there are no paths, nothing spawns and the schedule does not advance, so a
            // spawn follows on the first update after paths appear.
            if (_timeSinceStart < _nextSpawnTime || _spawnPointManager.Paths.Length == 0)
            {
                return;
            }

            // The interval is added to the schedule rather than to the current time, and at most
            // one spawn happens per update. With FirstSpawnTime 2 and SpawnInterval 3, spawns fall
            // at 2, 5 and 8. If one frame jumps the clock from 1 to 6, the spawn due at 2 happens
            // then, and the one due at 5 comes on the next frame.
            _nextSpawnTime += _config.SpawnInterval;
            var route = _spawnPointManager.Paths.Random().LineSegmentsCollection.GetRandomPoints();
            // A BeeProbability of 0 never gives a bee, and 0.25 gives one about a quarter of the
            // time.
            if (Random.value < _config.BeeProbability)
            {
                _enemies.SpawnBee(route, _currentSpeed);
                _runTimeData.SoundManager.PlayBeeSpawned();
            }
            else
            {
                _enemies.SpawnFly(route, _currentSpeed);
                _runTimeData.SoundManager.PlayFlySpawned();
            }

            // Speed rises after each spawn and then holds at MaxSpeed: with start 2, step 0.5 and
            // max 3, the speeds are 2, 2.5, 3, 3 and so on.
            _currentSpeed = Mathf.Min(_currentSpeed + _config.IncreaseSpeedStep, _config.MaxSpeed);
        }
    }
}
