/*
 * Drives whole menu-to-game flows through Play's text commands and checks what gets printed
 * (screens, images, labels, sounds) along with the saved options and the current Game.
 * StartPractice and Score are the shared helpers. StartPractice skips the tutorial and sets the
 * unlocked progress before clicking practice. Score feeds a frog one Eat per point. Each test
 * chains clicks, waits and mouse input and then asserts on the combined output. This covers level
 * unlocks, time-up losses and ties, the tutorial steps, the locked-frog popup, chooser
 * wrap-around, the shrinking timer, pause, screen-change refusals and PvP results.
 */
using System.Linq;
using GarbeRix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowTests
    {
        /// <summary>
        /// Marking the tutorial as shown makes practice start a regular Game rather than a
        /// TutorialGame, as the tutorial test shows. completedLevels picks which level is played: 0
        /// replays as CurrentLevel 0, and 1 gives a level with a TimeGoalConfig.
        /// </summary>
        private static Play StartPractice(int completedLevels = 0)
        {
            var play = new Play();
            play.Scene.RunTimeData.Options.TutorialShown = true;
            play.Scene.RunTimeData.Options.CompletedLevels = completedLevels;
            play.Run("click OnPracticeClick");
            return play;
        }

        /// <summary>
        /// Each Eat counts as one point. Score(frog, 5) shows up as "Result1: 5" in the PvP result
        /// test.
        /// </summary>
        private static void Score(Frog frog, int points)
        {
            for (int i = 0; i < points; i++) frog.Eat();
        }

        [Fact]
        public void AWinAtTheNewestLevelUnlocksItsFrogAndAReplayUnlocksNothing()
        {
            // Level 0 with nothing completed is played against an AI frog.
            using var play = StartPractice();
            Assert.Equal(Owner.AI, play.Game.Frogs[1].FrogConfig.Owner);
            // Five points end level 0 with a win, with no further input needed, so CompletedLevels
            // moves from 0 to 1 right away.
            Score(play.Game.Frogs[0], 5);

            Assert.Equal(1, play.Scene.RunTimeData.Options.CompletedLevels);
            // Run returns everything printed by all its commands, so this output holds both "show"
            // dumps: the one before the popup click and the one after it.
            var output = play.Run("show", "click OnPopupClick", "show");
            Assert.Contains("screen SoloWinScreen", output);
            Assert.Contains("image PopupIcon: Frog2Icon", output);
            Assert.Contains("label WinPanel: Level complete", output);

            // Restart replays the same level (CurrentLevel stays 0), so the second win is a
            // replay. It leaves CompletedLevels at 1 and shows no unlock popup.
            play.Run("click OnRestartClick");
            Assert.Equal(0, play.Game.GameConfig.CurrentLevel);
            Score(play.Game.Frogs[0], 5);
            Assert.Equal(1, play.Scene.RunTimeData.Options.CompletedLevels);
            Assert.DoesNotContain("PopupIcon", play.Run("show"));

            Assert.Contains("screen MainMenuScreen", play.Run("click OnGoToMapClick", "show"));
            // A Unity Object converts to false once destroyed, so this checks that leaving for the
            // map removed the Game.
            Assert.False(play.Game);
        }

        [Fact]
        public void ATieWhenTheTimeIsUpLosesAndUnlocksNothing()
        {
            // Starting with one completed level plays a level whose goal is a time limit, not a
            // point target.
            using var play = StartPractice(1);
            Assert.IsType<TimeGoalConfig>(play.Game.GameConfig.Goal);
            // Blocking both tongues keeps both scores at 0, so the time limit ends in a tie. In
            // practice, as the assertions show, a tie counts as a loss: lose banner, lose sound
            // and no unlock.
            foreach (var frog in play.Game.Frogs) frog.Tongue.IsBlocked = true;
            var output = play.Run("wait 61", "show");

            Assert.Contains("image Lose: LoseBanner", output);
            Assert.Contains("sound MusicSource: LoseSound", output);
            Assert.Equal(1, play.Scene.RunTimeData.Options.CompletedLevels);
            Assert.Contains("screen MainMenuScreen", play.Run("click BackToMenu", "show"));
        }

        [Fact]
        public void TheTutorialLeadsFromTheFirstTouchThroughTheBeesToAWin()
        {
            using var play = new Play();
            // Runs one full tutorial and is called twice, so it also checks that a restart replays
            // the tutorial. Each step's label appears only after the previous step's condition:
            // first a shot from the press-and-release, then every enemy dead, then a bee grabbed,
            // then that bee dead.
            void Complete()
            {
                Assert.IsType<TutorialGame>(play.Game);
                Assert.NotNull(play.Label("FirstTouch"));
                play.Run("mouse down 270 90", "mouse up 270 90");
                Assert.NotNull(play.Label("CatchAllMessage"));
                // Every enemy is killed here, bees included; the next step then brings exactly one
                // Bee.
                foreach (var bug in Object.FindObjectsOfType<Enemy>()) bug.SetState(EnemyState.Dead);
                play.Run("wait 0.1");
                Assert.NotNull(play.Label("NoBees"));
                var bee = Object.FindObjectsOfType<Bee>().Single();
                bee.SetState(EnemyState.Grabbed);
                play.Run("wait 0.1");
                Assert.NotNull(play.Label("BeesFail"));
                bee.SetState(EnemyState.Dead);
                play.Run("wait 0.1");
                // The dead bee is destroyed, yet a single Bee is present again.
                Assert.False(bee);
                Assert.Single(Object.FindObjectsOfType<Bee>());
                // TutorialShown is false while the tutorial runs, even on the second pass after an
                // earlier win. It becomes true only with the win banner after the final wait.
                Assert.False(play.Scene.RunTimeData.Options.TutorialShown);
                Assert.Contains("image Win: WinBanner", play.Run("wait 10", "show"));
                Assert.True(play.Scene.RunTimeData.Options.TutorialShown);
            }

            play.Run("click OnPracticeClick");
            Complete();
            play.Run("click OnRestartClick");
            Complete();
            // A fresh practice click from the map reads TutorialShown, which is now true, so a
            // regular Game starts instead of the tutorial.
            play.Run("click OnGoToMapClick", "click OnPracticeClick");
            Assert.IsType<Game>(play.Game);
        }

        [Fact]
        public void ALockedFrogShowsTheBlockedPopupWhosePracticeStarts()
        {
            using var play = new Play();
            // Opening the PvP chooser and backing out must return to the main menu before the real
            // check.
            play.Run("click OnPvpClick", "click OnBackButton");
            Assert.Contains("screen MainMenuScreen", play.Run("show"));
            // One step back from the default on the second chooser wraps to the third frog. With
            // no levels completed that frog is locked, so starting shows the blocked popup and
            // creates no Game.
            var output = play.Run("click OnPvpClick", "click Frog2.OnPrev", "click OnStartButtonClick", "show");

            Assert.Contains("image Frog2Icon: Frog3Icon", output);
            Assert.Contains("image Frog2Lock: Lock", output);
            Assert.Contains("image BlockedIcon: Frog3Icon", output);
            Assert.False(play.Game);
            play.Run("click OnPracticeClick");
            // With a fresh Play the tutorial has not been shown, so practice started from the
            // popup runs the TutorialGame.
            Assert.IsType<TutorialGame>(play.Game);
        }

        [Fact]
        public void TheChoosersWrapAndStartAPvpGameOnTheChosenArenaGoalAndFrogs()
        {
            using var play = new Play();
            // Two completed levels unlock the third frog, so no Lock image appears in the
            // choosers.
            play.Scene.RunTimeData.Options.CompletedLevels = 2;
            // Trace of the choosers: arena back from the first wraps to Big Pond; mode back then
            // forward returns to the 60 s time goal; Frog1 forward gives Frog2Icon. For Frog2,
            // back, back, forward nets one step back, which is Frog3Icon, the same place a single
            // back reached in the locked-frog test.
            var output = play.Run("click OnPvpClick", "click ArenaSelectView.OnPrevClick", "click GameModeSelectView.OnPrevClick",
                "click GameModeSelectView.OnNextClick", "click Frog1.OnNext", "click Frog2.OnPrev", "click Frog2.OnPrev",
                "click Frog2.OnNext", "show");
            Assert.Contains("label ArenaLabel: Big Pond", output);
            Assert.Contains("label GoalTime:  60s", output);
            Assert.Contains("image Frog1Icon: Frog2Icon", output);
            Assert.Contains("image Frog2Icon: Frog3Icon", output);
            Assert.DoesNotContain("Lock", output);
            // Arena forward then back returns to ArenaId 1. Mode forward switches to the
            // target-points goal. Frog1, already one step on, moves two more and wraps to skin 0,
            // while Frog2 stays on skin 2.
            play.Run("click ArenaSelectView.OnNextClick", "click ArenaSelectView.OnPrevClick",
                "click GameModeSelectView.OnNextClick", "click Frog1.OnNext", "click Frog1.OnNext", "click OnStartButtonClick");

            var config = play.Game.GameConfig;
            Assert.Equal((GameMode.Pvp, 1), (config.Mode, config.ArenaId));
            Assert.IsType<TargetPointsGoalConfig>(config.Goal);
            var skins = play.Scene.EntryPoint.AssetCollection.FrogSkinCollection.Skins;
            Assert.Equal(new[] {skins[0].SkinColorData, skins[2].SkinColorData}, config.Frogs.Select(f => f.SkinColorData));
            Assert.Contains("screen GameUI", play.Run("show"));
        }

        [Fact]
        public void TheTimerShrinksUntilTheTimeIsUpAndATieGetsTheTiedSting()
        {
            using var play = new Play();
            // Thirty seconds of a sixty-second time goal have passed here.
            play.Run("click OnPvpClick", "click OnStartButtonClick", "wait 30");
            var timer = play.Scene.UI.GameUI.TimerTransform;
            // Halfway through, the timer's anchors sit at 0.25 and 0.75, so it has shrunk to half
            // height about its middle.
            Assert.Equal(0.25f, timer.anchorMin.y, 2);
            Assert.Equal(0.75f, timer.anchorMax.y, 2);
            // Thirty-one more seconds pass the limit. Both frogs have 0 points, so the result is a
            // tie: the PvP win screen, the tied sound and a hidden timer.
            var output = play.Run("wait 31", "show");

            Assert.Contains("screen PvpWinScreen", output);
            Assert.Contains("label Result1: 0", output);
            Assert.Contains("sound MusicSource: TiedSound", output);
            Assert.False(timer.gameObject.activeSelf);
            // Hiding the result screen goes back to the game UI rather than the menu.
            Assert.Contains("screen GameUI", play.Run("click Hide", "show"));
        }

        [Fact]
        public void ReachingTheTargetPointsShowsTheWinnerAndTheGameCanRestartOrEnd()
        {
            using var play = new Play();
            // One mode step forward selects the target-points goal.
            play.Run("click OnPvpClick", "click GameModeSelectView.OnNextClick", "click OnStartButtonClick");
            Score(play.Game.Frogs[1], 2);
            // Frog 2 is scored first so that its 2 points are already counted when frog 1's fifth
            // point reaches the target and ends the game.
            Score(play.Game.Frogs[0], 5);
            var output = play.Run("show");

            Assert.Contains("label Result1: 5", output);
            Assert.Contains("label Result2: 2", output);
            Assert.Contains("sound MusicSource: WinSound", output);
            var first = play.Game;
            play.Run("click OnRestartClick");
            // Restart builds a new Game instance, and its point labels start again from 0.
            Assert.NotSame(first, play.Game);
            Assert.Equal("0", play.Label("Frog1Points"));
            Score(play.Game.Frogs[0], 5);
            Assert.Contains("screen MainMenuScreen", play.Run("click BackToMenu", "show"));
            Assert.False(play.Game);
        }

        [Fact]
        public void PauseStopsTheGameUntilItResumesOrGoesToTheMenu()
        {
            using var play = new Play();
            play.Run("click OnPvpClick", "click OnStartButtonClick", "click OnPauseClick");
            // The default PvP goal is a TimeGoal, and its elapsed time shows whether play
            // advances.
            var goal = (TimeGoal)play.Game.Goal;
            var time = goal.TimeSinceStart;
            var output = play.Run("wait 5", "show");

            Assert.Contains("screen PauseScreen", output);
            Assert.Contains("game Paused", output);
            // While paused, the five-second wait spawns nothing and TimeSinceStart stays frozen.
            Assert.DoesNotContain("Spawned", output);
            Assert.Equal(time, goal.TimeSinceStart);
            // One second after resuming, the goal time has grown again.
            Assert.Contains("game Playing", play.Run("click BackToGame", "wait 1", "show"));
            Assert.True(goal.TimeSinceStart > time);
            Assert.Contains("screen MainMenuScreen", play.Run("click OnPauseClick", "click GoToMenu", "show"));
            Assert.False(play.Game);
        }

        [Fact]
        public void TheUIRefusesTheCurrentScreenAndAnyChangeWhileATimelinePlays()
        {
            using var play = new Play();
            var ui = play.Scene.UI;
            // Show refuses the screen that is already current and returns false.
            Assert.False(ui.Show(ui.MainMenuScreen));
            ui.MainMenuScreen.HideAnimation = ScriptableObject.CreateInstance<UnityEngine.Playables.PlayableAsset>();
            // The hide animation lasts half a second, so any further change stays refused during
            // that time.
            ui.MainMenuScreen.HideAnimation.Duration = 0.5f;

            // The switch is accepted and CurrentScreen changes at once. A second change within the
            // 0.5 s hide animation returns false.
            Assert.True(ui.Show(ui.OptionsScreen));
            Assert.False(ui.Show(ui.MainMenuScreen));
            Assert.Same(ui.OptionsScreen, ui.CurrentScreen);
            play.Run("wait 0.6");
            Assert.True(ui.Show(ui.MainMenuScreen));
            // Show(null) returns false but still clears CurrentScreen.
            Assert.False(ui.Show(null));
            Assert.Null(ui.CurrentScreen);
        }

        [Fact]
        public void APvpResultHasOneWinnerOnTheLowestIndexOrAllOnATie()
        {
            using var play = new Play();
            var prefab = play.Scene.EntryPoint.AssetCollection.FrogSkinCollection.Skins[0].Prefab;
            // Two frogs from the same prefab are given 2 and 5 points, without a running game.
            var frogs = new[] {2, 5}.Select(points =>
            {
                var frog = Object.Instantiate(prefab);
                Score(frog, points);
                return frog;
            }).ToArray();

            play.Scene.UI.PvpWinScreen.Show(frogs);
            // Each frog's animator gets exactly one parameter: the 2-point frog gets Loser and the
            // 5-point frog gets Winner.
            Assert.Equal(new[] {"Loser", "Winner"}, frogs.Select(f => f.Animator.Parameters.Keys.Single()));
            // Three more points make it 5 to 5. On the tie every frog gets Winner and the tied
            // sound plays.
            Score(frogs[0], 3);
            play.Scene.UI.PvpWinScreen.Show(frogs);
            Assert.All(frogs, f => Assert.True(f.Animator.Parameters.ContainsKey("Winner")));
            Assert.Contains("sound MusicSource: TiedSound", play.Run("show"));
        }
    }
}
