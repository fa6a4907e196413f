/*
 * Spawns, tracks and removes the arena's enemies for a round. Bugs and bees can be instantiated at
 * spawn points, and flies and bees can also be sent along a DOTween path. Every spawned enemy goes
 * into Enemies, which drives per-frame updates, teardown and killing. The Bugs, Bees and Flies
 * lists and the BugCount and MovingCount counters are kept in step by state-change and Died
 * handlers, and each handler unsubscribes itself once it has handled a death. KillEnemy removes an
 * enemy from Enemies and raises EnemyKilled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

namespace GarbeRix
{
    public class EnemyManager : IUpdatable, ITearDown
    {
        /// <summary>
        /// Bugs holds only enemies from SpawnEnemy, while Bees and Flies hold only route-following
        /// enemies; each of them is also in Enemies.
        /// </summary>
        public readonly IList<Bee> Bees = new List<Bee>();
        public readonly IList<Enemy> Bugs = new List<Enemy>();
        public readonly IList<Enemy> Enemies = new List<Enemy>();
        public readonly IList<Fly> Flies = new List<Fly>();
        private readonly SkinDescription _skinDescription;

        private readonly SpawnDescription _spawnDescription;

        private readonly SpawnPointManager _spawnPointManager;

        public EnemyManager(SkinDescription skinDescription, SpawnPointManager spawnPointManager,
            SpawnDescription spawnDescription)
        {
            _skinDescription = skinDescription;
            _spawnPointManager = spawnPointManager;
            _spawnDescription = spawnDescription;
        }

        public int Count
        {
            get { return Enemies.Count; }
        }

        /// <summary>
        /// MovingCount rises in SpawnMoving and falls when a moving enemy raises Died. BugCount
        /// rises for each point-spawned bug or bee and falls on its Dead or TimesUp transition.
        /// </summary>
        public int MovingCount { get; private set; }
        public int BugCount { get; private set; }

        public Enemy this[int index]
        {
            get { return Enemies[index]; }
        }

        public void TearDown()
        {
            foreach (var enemy in Enemies)
            {
                Object.Destroy(enemy.gameObject);
            }
        }

        public void UpdateTime(float delta)
        {
            // An enemy's UpdateTime must not add to or remove from Enemies during this loop,
            // because changing a List inside foreach throws.
            foreach (var enemy in Enemies)
            {
                enemy.UpdateTime(delta);
            }
        }

        public event Action<Enemy> EnemyKilled;

        public void KillEnemy(Enemy enemy)
        {
            // Unity does not allow deferred Destroy outside play mode, so DestroyImmediate is used
            // there; in play mode the object lives until the end of the frame.
            if (Application.isPlaying)
            {
                Object.Destroy(enemy.gameObject);
            }
            else
            {
                Object.DestroyImmediate(enemy.gameObject);
            }
            // Removal comes before EnemyKilled, so handlers already see Enemies without this
            // enemy.
            Enemies.Remove(enemy);
            EnemyKilled?.Invoke(enemy);
        }

        public Enemy SpawnEnemy(SpawnPoint point, float currentLifeTime = 1.0f)
        {
            var enemy =
                Object.Instantiate(_skinDescription.BugPrefab, point.Transform);
            // The lifetime defaults to 1.0. Subscribing OnBugDie lets Bugs and BugCount shrink
            // when the bug dies or times out.
            enemy.TimeLeft = currentLifeTime;
            enemy.gameObject.SetActive(true);
            enemy.SetState(EnemyState.Alive);
            enemy.StateChanged += OnBugDie;
            BugCount++;
            Bugs.Add(enemy);
            Enemies.Add(enemy);
            return enemy;
        }

        /// <summary>
        /// Works like SpawnEnemy but uses the bee prefab. The bee is counted in BugCount but not
        /// added to Bugs.
        /// </summary>
        public Bee SpawnBee(SpawnPoint point, float currentLifeTime = 1.0f)
        {
            var enemy =
                Object.Instantiate(_skinDescription.BeePrefab, point.Transform);
            enemy.TimeLeft = currentLifeTime;
            enemy.gameObject.SetActive(true);
            enemy.SetState(EnemyState.Alive);
            enemy.StateChanged += OnBugDie;
            BugCount++;
            Enemies.Add(enemy);
            return enemy;
        }

        private void OnBugDie(Enemy enemy, EnemyState previousState, EnemyState nextState)
        {
            // Only the two terminal states count, and unsubscribing stops a later transition from
            // decrementing BugCount again.
            if (nextState == EnemyState.Dead || nextState == EnemyState.TimesUp)
            {
                Bugs.Remove(enemy);
                BugCount--;
                enemy.StateChanged -= OnBugDie;
            }
        }

        public Fly SpawnFly(Vector3[] route, float speed = 1f)
        {
            var fly = _skinDescription.FlyPrefab;
            // The prefab is passed as a MovingEnemy, and the `as` cast turns the result back into
            // the concrete type.
            var spawned = SpawnMoving(route, speed, fly) as Fly;
            Flies.Add(spawned);
            return spawned;
        }

        public Bee SpawnBee(Vector3[] route, float speed = 1f)
        {
            var bee = _skinDescription.BeePrefab;
            var spawned = SpawnMoving(route, speed, bee) as Bee;
            Bees.Add(spawned);
            return spawned;
        }

        private MovingEnemy SpawnMoving(Vector3[] route, float speed, MovingEnemy prefab)
        {
            // route[0] is the spawn position, so an empty route is rejected before anything is
            // instantiated.
            if (route.Length == 0)
            {
                throw new ArgumentException("Route should contain at least one point", "route");
            }

            var enemy = Object.Instantiate(prefab, route[0], Quaternion.identity);
            // SetParent keeps world position by default, so the enemy stays at route[0] while
            // becoming a child of the spawn point manager.
            enemy.transform.SetParent(_spawnPointManager.transform);
            enemy.SetState(EnemyState.Alive);
            enemy.Speed = speed;
            // SetSpeedBased turns the second argument into a speed instead of a duration; for
            // example, speed 2 on a 10-unit path takes 5 seconds at linear ease. Reaching the
            // path's end puts the enemy into TimesUp.
            enemy.transform.DOPath(route, speed, PathType.CatmullRom, PathMode.Sidescroller2D).SetSpeedBased().SetEase(Ease.Linear)
                .SetLookAt(0).OnComplete(() => { enemy.SetState(EnemyState.TimesUp); });
            Enemies.Add(enemy);
            enemy.Died += OnMovingDie;
            MovingCount++;
            return enemy;
        }

        /// <summary>
        /// Decrements MovingCount and removes the enemy from its typed list, then unsubscribes so a
        /// repeated Died cannot decrement the count twice.
        /// </summary>
        private void OnMovingDie(Enemy enemy)
        {
            MovingCount--;
            if (enemy is Bee)
            {
                Bees.Remove(enemy as Bee);
            }
            else if (enemy is Fly)
            {
                Flies.Remove(enemy as Fly);
            }

            enemy.Died -= OnMovingDie;
        }

        public void KillAll()
        {
            // The count is taken first because KillEnemy shrinks Enemies. Always taking index 0
            // empties the list: with 3 enemies, three calls each remove whichever enemy is
            // currently first.
            var count = Count;
            for (int i = 0; i < count; i++)
            {
                KillEnemy(Enemies[0]);
            }
        }

        public Bee SpawnBeeOnRandomRoute()
        {
            // Picks a random path and random points from its line segments, and uses the
            // configured start speed.
            var route = _spawnPointManager.Paths.Random().LineSegmentsCollection.GetRandomPoints();
            return SpawnBee(route, _spawnDescription.MovingEnemy.StartSpeed);
        }

        public void SpawnBugsOnAllPoints()
        {
            // Spawns one bug per spawn point, each with the configured start lifetime.
            foreach (SpawnPoint point in _spawnPointManager.BugsSpawnPoints.SpawnPoints)
            {
                SpawnEnemy(point, _spawnDescription.Bug.StartLifeTime);
            }
        }
    }
}
