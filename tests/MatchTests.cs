/*
 * Plays PvP matches through Play and checks the play itself: aiming and shooting with the mouse,
 * two-finger touch input with crossing tongues, lily and enemy spawning, and the AI frog's shots.
 * StartPvp opens the PvP chooser and starts with its defaults, with touch: true switching Play to
 * touch input.
 */
using System.Linq;
using GarbeRix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests
    {
        private static Play StartPvp(bool touch = false)
        {
            var play = new Play(touch: touch);
            play.Run("click OnPvpClick", "click OnStartButtonClick");
            return play;
        }

        [Fact]
        public void AimingAtABugShootsItCarriesItBackAndEatsIt()
        {
            using var play = StartPvp();
            // One second in, exactly one enemy has spawned, and it is the target of the shot.
            play.Run("wait 1");
            var bug = Object.FindObjectsOfType<Enemy>().Single();
            var output = play.Shoot(bug.transform.position);
            var frog = play.Game.Frogs[0];
            // The left eye's up axis, rotated, must point from the frog toward the bug within
            // 0.01, so the eyes follow the aim.
            var toBug = ((Vector2)(bug.transform.position - frog.transform.position)).normalized;
            Assert.True(((Vector2)(frog.Parameters.LeftEye.rotation * new Vector3(0, 1)) - toBug).magnitude < 0.01f);
            // Two seconds give the tongue time to go out, catch the bug and bring it back. The bug
            // is then eaten for one point and destroyed.
            output += play.Run("wait 2");

            Assert.Contains("sound SoundSource: TongueThrown", output);
            Assert.Contains("sound SoundSource: PreyCaught", output);
            Assert.Contains("sound SoundSource: PreyEaten", output);
            Assert.Equal("1", play.Label("Frog1Points"));
            Assert.False(bug);
        }

        [Fact]
        public void APressAndReleaseBeforeAnyAimShootsStraightOut()
        {
            using var play = StartPvp();
            // Press and release at the same point with no move in between. The shot goes along the
            // frog's local up, Vector2.up.
            play.Run("mouse down 270 90", "mouse up 270 90");
            var tongue = play.Game.Frogs[0].Tongue;

            Assert.True(tongue.IsShooting);
            Assert.Equal(Vector2.up, tongue.ShootingDirection);
        }

        [Fact]
        public void TwoFingersShootCrossingTonguesThatBothTurnBackWithTheEffect()
        {
            using var play = StartPvp(touch: true);
            // Two fingers press the two frogs, drag toward each other's side and let go. After 0.7
            // s both tongues are returning because they crossed.
            play.Run("touch 0 began 270 90", "touch 1 began 270 870", "touch 0 moved 210 300", "touch 1 moved 210 660",
                "touch 0 ended 210 300", "touch 1 ended 210 660", "wait 0.7");

            Assert.All(play.Game.Frogs, f => Assert.True(f.Tongue.IsReturning));
            // The crossing effect is printed at screen position 159,480, and 0.6 s later it is
            // gone.
            Assert.Contains("object TongueIntersectionBoom(Clone) 159,480", play.Run("show"));
            Assert.DoesNotContain("TongueIntersectionBoom", play.Run("wait 0.6", "show"));
        }

        [Fact]
        public void AFingerLiftedWhileTheTongueIsOutIsForgotten()
        {
            using var play = StartPvp(touch: true);
            // Finger 1 stays down on the other frog while finger 0 taps twice; the second tap
            // lands while the tongue is still out. After the tongue is back, a tap at 450 400 must
            // not start a shot.
            play.Run("touch 1 began 270 870", "touch 0 began 270 90", "touch 0 ended 270 90",
                "touch 0 began 270 90", "touch 0 ended 270 90", "wait 2", "touch 0 began 450 400", "touch 0 ended 450 400");

            Assert.False(play.Game.Frogs[0].Tongue.IsShooting);
        }

        [Fact]
        public void LiliesAndWavesOfBugsThenFliesAndBeesOnRoutes()
        {
            using var play = StartPvp();
            var points = play.Game.GetComponentsInChildren<SpawnPoint>();
            var lilies = points.Select(p => p.GetComponentsInChildren<Lily>().Single().name).ToArray();
            // Each of the five spawn points holds one lily, alternating red and green.
            Assert.Equal(new[] {"RedLily(Clone)", "GreenLily(Clone)", "RedLily(Clone)", "GreenLily(Clone)", "RedLily(Clone)"}, lilies);

            // At 7.1 s exactly one moving enemy has speed above zero, and its speed is 1. The
            // spawn print names its kind.
            var output = play.Run("wait 7.1");
            Assert.Contains("sound SoundSource: EnemySpawned", output);
            var moving = Object.FindObjectsOfType<MovingEnemy>().Single(m => m.Speed > 0);
            Assert.Equal(1, moving.Speed);
            Assert.Contains(moving.GetType() == typeof(Fly) ? "FlySpawned" : "BeeSpawned", output);

            play.Run("wait 15");
            // Fifteen seconds later the first moving enemy is gone, and one with speed 3 is
            // present.
            Assert.Contains(Object.FindObjectsOfType<MovingEnemy>(), m => m.Speed == 3);
            Assert.False(moving);
        }

        [Fact]
        public void TheAIFrogShootsAtWhatItSees()
        {
            using var play = new Play();
            // With the tutorial skipped, practice plays level 0 against an AI frog; eight seconds
            // is enough for it to score.
            play.Scene.RunTimeData.Options.TutorialShown = true;
            play.Run("click OnPracticeClick", "wait 8");

            Assert.Equal(Owner.AI, play.Game.Frogs[1].FrogConfig.Owner);
            Assert.NotEqual("0", play.Label("Frog2Points"));
        }
    }
}
