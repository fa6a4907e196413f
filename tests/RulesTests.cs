/*
 * Checks the tongue geometry and the goals on bare objects, without the menu flow. The geometry is
 * where a shot starts on the tongue's arc, which direction it takes, and where two tongues cross.
 * The goals are the factory that maps each goal config to its goal and the rounds of WildWest.
 * NewFrog resets the engine loop and builds a frog with a fixed tongue arc. The rest construct
 * their own frogs, goals or Play.
 */
using GarbeRix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The tongue arc has radius 1.5 around Center (0, 0.5), with its ends at (-1, 0.5) and (1,
        /// 0.5). Shots are drawn from RenderCenter (0, -0.2), below the arc's center.
        /// </summary>
        private static Frog NewFrog(float y, float angle)
        {
            EngineLoop.Reset();
            var frog = new GameObject("Frog").AddComponent<Frog>();
            frog.transform.position = new Vector3(1, y);
            frog.transform.rotation = Quaternion.Euler(0, 0, angle);
            frog.Tongue = new Tongue {TongueLine = new TongueLine {Left = new Vector2(-1, 0.5f), Right = new Vector2(1, 0.5f), Center = new Vector2(0, 0.5f), RenderCenter = new Vector2(0, -0.2f), Radius = 1.5f}};
            return frog;
        }

        [Theory]
        [InlineData(-6, 0, 4, 1)]
        [InlineData(6, 180, -2, 0)]
        public void AShotFromTheRenderCenterThroughTheTipPassesTheAimedPoint(float y, float angle, float x, float targetY)
        {
            var frog = NewFrog(y, angle);
            var target = new Vector2(x, targetY);
            var tip = TongueShooter.FindStartPosition(frog, target).Value;

            // The start position lies on the arc, 1.5 from Center within three decimals.
            Assert.Equal(1.5f, (tip - frog.Tongue.TongueLine.Center).magnitude, 3);
            frog.Tongue.StartTongue = tip;
            frog.Tongue.Shoot();
            Vector2 start = frog.transform.TransformPoint(frog.Tongue.CurrentShotStartTonguePosition);
            var toTarget = (target - start).normalized;
            // Subtracting the transformed origin drops the translation, so this is the shot
            // direction in world space. It must match the unit vector from the shot's world start
            // to the target within 1e-3.
            Vector2 direction = frog.transform.TransformPoint(frog.Tongue.ShootingDirection) - frog.transform.TransformPoint(Vector2.zero);
            Assert.True((toTarget - direction).magnitude < 1e-3f);
        }

        [Fact]
        public void APointBehindTheArcGivesNoAim()
        {
            // Points at y -8, below the bottom frog at y -6, and at y 8, above the top frog, both
            // give null.
            Assert.Null(TongueShooter.FindStartPosition(NewFrog(-6, 0), new Vector2(1, -8)));
            Assert.Null(TongueShooter.FindStartPosition(NewFrog(6, 180), new Vector2(1, 8)));
        }

        [Fact]
        public void TwoShootingTonguesCrossWhereTheirLinesMeet()
        {
            var bottom = NewFrog(-6, 0);
            // A second frog at (3, 6), turned 180°, with a default tongue line; both tongues are
            // set shooting with explicit tips.
            var top = new GameObject("Top").AddComponent<Frog>();
            top.transform.position = new Vector3(3, 6);
            top.transform.rotation = Quaternion.Euler(0, 0, 180);
            top.Tongue = new Tongue {TongueLine = new TongueLine()};
            bottom.Tongue.StartTongue = new Vector2(1, 1);
            bottom.Tongue.Shoot();
            bottom.Tongue.CurrentPosition = new Vector2(0, 7);
            top.Tongue.StartTongue = new Vector2(0, 1);
            top.Tongue.Shoot();
            top.Tongue.CurrentPosition = new Vector2(4, 12);

            var crossing = TongueShooter.IntersectionTongue(bottom, top).Value;
            Assert.Equal(1, crossing.x, 3);
            Assert.Equal(0, crossing.y, 3);

            // With the top tongue's tip pulled back to local (4, 4), the two segments no longer
            // meet and no crossing is returned.
            top.Tongue.CurrentPosition = new Vector2(4, 4);
            Assert.Null(TongueShooter.IntersectionTongue(bottom, top));
        }

        [Fact]
        public void TheGoalFactoryMakesTheGoalOfEachConfig()
        {
            using var play = new Play();
            var game = new GameObject("Game").AddComponent<Game>();
            // An empty frog array is enough for the factory to build every goal.
            game.Frogs = new Frog[0];
            var factory = new GoalFactory(play.Scene.EntryPoint.AssetCollection, game);

            Assert.IsType<TimeGoal>(factory.Create(ScriptableObject.CreateInstance<TimeGoalConfig>()));
            Assert.IsType<TargetPointsGoal>(factory.Create(ScriptableObject.CreateInstance<TargetPointsGoalConfig>()));
            Assert.IsType<WildWestGoal>(factory.Create(ScriptableObject.CreateInstance<WildWestGoalConfig>()));
        }

        [Fact]
        public void WildWestIsReachedWhenItsRoundsAreUsed()
        {
            var frog = NewFrog(-6, 0);
            var game = new GameObject("Game").AddComponent<Game>();
            game.Frogs = new[] {frog};
            var config = ScriptableObject.CreateInstance<WildWestGoalConfig>();
            config.Rounds = 2;
            // Two rounds; each Eat by the game's only frog uses one round.
            var goal = new WildWestGoal(config, game);
            var reached = 0;
            goal.Reached += _ => reached++;
            goal.Init();

            // After one Eat, one round is left and Reached has not fired. The second Eat fires it
            // exactly once.
            frog.Eat();
            Assert.Equal(0, reached);
            Assert.Equal(1, goal.RoundsLeft);
            frog.Eat();
            Assert.Equal(1, reached);
        }
    }
}
