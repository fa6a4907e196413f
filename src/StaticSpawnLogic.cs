/*
 * Spawns bugs and bees onto a fixed set of spawn points in timed waves and tracks which points are
 * occupied. A point moves from the free list to the taken map when an enemy spawns on it, and back
 * when that enemy leaves the Alive state. Init must run before UpdateTime to set the lifetime and
 * reset the clock. Each spawned enemy stays hidden until its point's spawn animation calls back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarbeRix
{
    public class StaticSpawnLogic : IUpdatable, IInitializable
    {
        private readonly BugConfig _config;
        private readonly EnemyManager _enemies;
        private readonly List<SpawnPoint> _freePoints;
        private readonly RunTimeData _runTimeData;
        /// <summary>
        /// Maps each spawned, still-alive enemy to its point so the point can be freed later.
        /// </summary>
        private readonly Dictionary<Enemy, SpawnPoint> _takenPoints = new Dictionary<Enemy, SpawnPoint>();
        private float _currentLifeTime;
        /// <summary>
        /// Starts at -1 so the first update, at step 0, always spawns.
        /// </summary>
        private int _lastSpawnStep = -1;
        private float _timeSinceStart;

        public StaticSpawnLogic(BugConfig config, EnemyManager enemies,
            BugsSpawnPoints bugsSpawnPoints, RunTimeData runTimeData)
        {
            _config = config;
            _enemies = enemies;
            _runTimeData = runTimeData;
            _freePoints = new List<SpawnPoint>(bugsSpawnPoints.SpawnPoints);
        }

        public void Init()
        {
            _currentLifeTime = _config.StartLifeTime;
            _timeSinceStart = 0;
        }

        public void UpdateTime(float deltaTime)
        {
            _timeSinceStart += deltaTime;
            // Whole seconds divided by whole interval seconds, e.g. 12.7 s with a 5 s interval is
            // step 2.
            var newSpawnStep = Mathf.FloorToInt(_timeSinceStart) / Mathf.FloorToInt(_config.SpawnInterval);
            // A wave fires once per new step, or on every update while no bugs are present.
            if (newSpawnStep != _lastSpawnStep || _enemies.BugCount == 0)
            {
                _lastSpawnStep = newSpawnStep;

                bool spawnedBee = false;
                bool spawnedBug = false;
                // Wave size is step plus one, capped by MaxAmount and by free points, e.g. step 2
                // with MaxAmount 3 tries 3 spawns.
                for (int i = 0; i < newSpawnStep + 1 && i < _config.MaxAmount; i++)
                {
                    if (_freePoints.Count > 0)
                    {
                        Enemy enemy;
                        var point = _freePoints[Random.Range(0, _freePoints.Count)];
                        var randomValue = Random.value;
                        if (randomValue < _config.BeeProbability)
                        {
                            enemy = _enemies.SpawnBee(point, _currentLifeTime);
                            spawnedBee = true;
                        }
                        else
                        {
                            enemy = _enemies.SpawnEnemy(point, _currentLifeTime);
                            spawnedBug = true;
                        }
                        
                        // Removing the point keeps later spawns in the same wave from picking it.
                        _freePoints.Remove(point);
                        _takenPoints[enemy] = point;
                        
                        enemy.StateChanged += OnStateChanged;

                        // The enemy stays hidden and unanimated until the lily animation finishes;
                        // the callback then attaches it to the point and starts its own spawn
                        // animation.
                        enemy.Animator.enabled = false;
                        enemy.gameObject.SetActive(false);
                        point.PlaySpawnAnimation(() =>
                        {
                            point.TakeEnemy(enemy);
                            enemy.Animator.enabled = true;
                            enemy.gameObject.SetActive(true);
                            enemy.PlaySpawnAnimation();
                        });
                    }
                }

                // Each sound plays at most once per wave however many enemies spawned.
                if (spawnedBee)
                {
                    _runTimeData.SoundManager.PlayBeeSpawned();
                }

                if (spawnedBug)
                {
                    _runTimeData.SoundManager.PlayEnemySpawned();
                }
            }
        }

        private void OnStateChanged(Enemy enemy, EnemyState previousState, EnemyState newState)
        {
            // Any state other than Alive frees the point and unhooks the handler.
            if (newState != EnemyState.Alive)
            {
                enemy.transform.parent = null;

                if (_takenPoints.ContainsKey(enemy))
                {
                    var spawnPoint = _takenPoints[enemy];
                    _freePoints.Add(spawnPoint);
                    _takenPoints.Remove(enemy);
                }

                enemy.StateChanged -= OnStateChanged;
            }
        }
    }
}
