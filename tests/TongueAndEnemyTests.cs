/*
 * Tests the tongue and enemy systems directly: frogs and enemies are instantiated from the current
 * skin, and the systems are stepped by hand. Each test gets its own Play, through xUnit's one
 * instance per test, for the scene and run-time data. NewFrog gives a tongue with round numbers so
 * positions can be traced. Run advances a TongueSystem in 0.05 s steps. Covered: tongue travel and
 * return, bee stuns, two tongues on one bug, spawn waves and the per-kind enemy counts, and the
 * AI's choice of target.
 */
using System.Linq;
using GarbeRix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TongueAndEnemyTests
    {
        private readonly Play _play = new Play();
        private SkinDescription Skin => _play.Scene.EntryPoint.AssetCollection.FrogSkinCollection.CurrentSkin;

        /// <summary>
        /// Speed and returning speed 10, maximum distance 8, and a 1 s block time out. The frog
        /// stands at (x, -6).
        /// </summary>
        private Frog NewFrog(float x)
        {
            var frog = Object.Instantiate(Skin.Skins[0].Prefab, new Vector3(x, -6), Quaternion.identity);
            frog.Tongue.Data = new TongueData {Speed = 10, ReturningSpeed = 10, MaxDistance = 8, TimeOut = 1};
            return frog;
        }

        private T NewEnemy<T>(T prefab, float x, float y) where T : Enemy
        {
            var enemy = Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
            enemy.SetState(EnemyState.Alive);
            return enemy;
        }

        private TongueSystem Tongues(params Frog[] frogs)
        {
            var system = new TongueSystem(frogs, _play.Scene.RunTimeData);
            system.Init();
            return system;
        }

        private static void Run(TongueSystem system, float seconds)
        {
            // Fixed 0.05 s steps; the number of steps follows the float sum of t.
            for (float t = 0; t < seconds; t += 0.05f) system.UpdateTime(0.05f);
        }

        [Fact]
        public void TheTongueGoesOutOvershootsMaxDistanceTurnsBackAndStopsAtItsStart()
        {
            var frog = NewFrog(0);
            var system = Tongues(frog);
            frog.Shoot();

            // Trace: 0.5 s at speed 10 reaches local (0, 5), and nothing is hit, so the result is
            // null. A further 0.4 s would reach 9; it turns back at 8 and ends at 7. Then 0.5 s
            // back gives 2, and the last 0.5 s stops it at zero, no longer shooting.
            Assert.Null(system.UpdatePosition(frog, 0.5f));
            Assert.Equal(new Vector2(0, 5), frog.Tongue.CurrentPosition);
            system.UpdatePosition(frog, 0.4f);
            Assert.True(frog.Tongue.IsReturning);
            Assert.Equal(new Vector2(0, 7), frog.Tongue.CurrentPosition);
            system.UpdatePosition(frog, 0.5f);
            Assert.Equal(new Vector2(0, 2), frog.Tongue.CurrentPosition);
            system.UpdatePosition(frog, 0.5f);
            Assert.False(frog.Tongue.IsShooting);
            Assert.Equal(Vector2.zero, frog.Tongue.CurrentPosition);
        }

        [Fact]
        public void ABeeOnTheLineIsGrabbedAndStunsTheFrogForItsTimeOut()
        {
            var frog = NewFrog(0);
            // The bee at world (0, -2) is 4 up from the frog at (0, -6), so the tongue reaches it
            // within 0.4 s at speed 10.
            var bee = NewEnemy(Skin.BeePrefab, 0, -2);
            var system = Tongues(frog);
            frog.Shoot();
            Run(system, 0.4f);

            Assert.Equal(EnemyState.Grabbed, bee.State);
            Assert.True(frog.Tongue.IsReturning);
            // Once the bee is brought back, it dies without a point and the frog is blocked. A
            // shot while blocked does nothing, and the block ends after the 1 s time out.
            Run(system, 0.5f);
            Assert.True(frog.Tongue.IsBlocked);
            Assert.Equal(EnemyState.Dead, bee.State);
            Assert.Equal(0, frog.Points);
            frog.Shoot();
            Assert.False(frog.Tongue.IsShooting);
            Run(system, 1.05f);
            Assert.False(frog.Tongue.IsBlocked);
        }

        [Fact]
        public void ABugThatTheOtherFrogHoldsIsKnockedOutAndDies()
        {
            var frog = NewFrog(-2);
            var other = NewFrog(2);
            // The frogs at x -2 and 2 are each offset (±2, 4) from the bug at (0, -2), which is
            // why those start directions aim at it.
            var bug = NewEnemy(Skin.BugPrefab, 0, -2);
            var system = Tongues(other, frog);
            // Both tongues reach the bug in the same step: the other frog grabs it, then it is hit.
            other.Tongue.StartTongue = new Vector2(-2, 4).normalized;
            frog.Tongue.StartTongue = new Vector2(2, 4).normalized;
            other.Shoot();
            frog.Shoot();
            Run(system, 2);

            Assert.Equal(EnemyState.Dead, bug.State);
            // The bug dies with no owner and no points for either frog. The frog that held it gets
            // the Lost animator parameter.
            Assert.Null(bug.Owner);
            Assert.True(other.Animator.Parameters.ContainsKey("Lost"));
            Assert.Equal(0, frog.Points);
            Assert.Equal(0, other.Points);
        }

        [Fact]
        public void WavesGrowOnFreePointsOnlyAndADeadBugFreesItsPoint()
        {
            var manager = Object.Instantiate(_play.Scene.EntryPoint.AssetCollection.ArenaCollection.Arenas[0].SpawnPointManager);
            var enemies = new EnemyManager(Skin, manager, null);
            // BeeProbability 0 keeps every spawn a bug, so BugCount follows the waves alone.
            var config = new BugConfig {BeeProbability = 0, MaxAmount = 3, SpawnInterval = 5};
            var logic = new StaticSpawnLogic(config, enemies, manager.BugsSpawnPoints, _play.Scene.RunTimeData);
            logic.Init();

            // Trace: at 0.1 s there is one bug, still one at 1.1 s, three at 5.1 s and five at
            // 10.1 s. A death drops the count to four, and the next wave fills it back to five,
            // each alive bug on a different point.
            logic.UpdateTime(0.1f);
            Assert.Equal(1, enemies.BugCount);
            logic.UpdateTime(1);
            Assert.Equal(1, enemies.BugCount);
            logic.UpdateTime(4);
            Assert.Equal(3, enemies.BugCount);
            logic.UpdateTime(5);
            Assert.Equal(5, enemies.BugCount);
            enemies.Bugs[0].SetState(EnemyState.Dead);
            Assert.Equal(4, enemies.BugCount);
            logic.UpdateTime(5);
            Assert.Equal(5, enemies.BugCount);
            Assert.Equal(5, enemies.Enemies.Where(e => e.State == EnemyState.Alive).Select(e => e.CurrentPoint).Distinct().Count());
        }

        [Fact]
        public void TheManagerCountsEachKindDownWhenItDies()
        {
            var manager = Object.Instantiate(_play.Scene.EntryPoint.AssetCollection.ArenaCollection.Arenas[0].SpawnPointManager);
            var enemies = new EnemyManager(Skin, manager, null);
            var points = manager.BugsSpawnPoints.SpawnPoints;
            // BugCount counts the bug and the bee on a spawn point, MovingCount counts the fly and
            // the bee on a route, and Count counts all four.
            var bug = enemies.SpawnEnemy(points[0]);
            var staticBee = enemies.SpawnBee(points[1]);
            var route = new[] {Vector3.zero, new Vector3(5, 0)};
            var fly = enemies.SpawnFly(route);
            var bee = enemies.SpawnBee(route);

            Assert.Equal((2, 2, 4), (enemies.BugCount, enemies.MovingCount, enemies.Count));
            // TimesUp lowers the bug count as Dead does, and a dead static bee leaves the bug
            // count too.
            bug.SetState(EnemyState.TimesUp);
            staticBee.SetState(EnemyState.Dead);
            fly.SetState(EnemyState.Dead);
            Assert.Equal((0, 1), (enemies.BugCount, enemies.MovingCount));
            Assert.Empty(enemies.Bugs);
            Assert.Empty(enemies.Flies);
            Assert.Single(enemies.Bees);
            // Dead enemies still count in Count until KillEnemy, which takes the fly out and
            // brings Count to 3.
            enemies.KillEnemy(fly);
            Assert.Equal(3, enemies.Count);
            // A bee that dies after being grabbed also leaves the moving count and the bee list.
            bee.SetState(EnemyState.Grabbed);
            bee.SetState(EnemyState.Dead);
            Assert.Equal(0, enemies.MovingCount);
            Assert.Empty(enemies.Bees);
        }

        [Fact]
        public void AnAIThatSparesBeesTakesFliesThenBugsAndNeverABee()
        {
            var frog = Object.Instantiate(Skin.Skins[0].Prefab, new Vector3(0, 6), Quaternion.Euler(0, 0, 180));
            // An AI frog at the top, turned 180°, with zero reaction time and NoShootBees set.
            frog.FrogConfig = new FrogConfig
                {Owner = Owner.AI, Difficulty = new Difficulty {ReactionTime = 0, NoShootBees = true, TongueData = new TongueData()}};
            var manager = Object.Instantiate(_play.Scene.EntryPoint.AssetCollection.ArenaCollection.Arenas[0].SpawnPointManager);
            var enemies = new EnemyManager(Skin, manager, null);
            var ai = new AIControlSystem(new[] {frog}, _play.Scene.EntryPoint.AssetCollection.Camera, enemies);
            Tongues(frog);
            ai.Init();
            enemies.SpawnBee(new[] {new Vector3(-1, 0)});
            enemies.SpawnBee(manager.BugsSpawnPoints.SpawnPoints[1]);

            // With only two bees present, the AI does not shoot.
            ai.UpdateTime(0.1f);
            Assert.False(frog.Tongue.IsShooting);
            // A bug appears, and the shot goes at it in the frog's local space.
            var bug = enemies.SpawnEnemy(manager.BugsSpawnPoints.SpawnPoints[0]);
            ai.UpdateTime(0.1f);
            Assert.True(frog.Tongue.IsShooting);
            Assert.Equal(((Vector2)frog.transform.InverseTransformPoint(bug.transform.position)).normalized, frog.Tongue.ShootingDirection);

            // Clearing IsShooting lets the AI shoot again. With the bug still there, the fly is
            // the one aimed at.
            frog.Tongue.IsShooting = false;
            var fly = enemies.SpawnFly(new[] {new Vector3(2, 1)});
            ai.UpdateTime(0.1f);
            Assert.Equal(((Vector2)frog.transform.InverseTransformPoint(fly.transform.position)).normalized, frog.Tongue.ShootingDirection);
        }
    }
}
