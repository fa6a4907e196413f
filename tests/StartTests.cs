/*
 * Checks the start of the example. A broken options file is reported and replaced by defaults.
 * Options written when the app goes to the background come back at the next start on the same data
 * folder. The test launcher goes straight into a PvP game.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMainMenuWithItsMusic()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            // Unparseable options print a JsonException, yet start continues with the menu theme,
            // the main menu and sound on.
            File.WriteAllText(Path.Combine(data, "options"), "{broken");
            using var play = new Play(data);
            Assert.Contains("exception: JsonException", play.Started);
            Assert.Contains("sound MusicSource: MenuTheme", play.Started);
            Assert.Contains("screen MainMenuScreen", play.Run("show"));
            Assert.True(play.Scene.RunTimeData.Options.SoundOn);
        }

        [Fact]
        public void OptionsAreSavedInTheBackgroundAndRestoredAtTheNextStart()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            using (var play = new Play(data))
            {
                // The "background" command writes the options; a second Play on the same folder
                // then shows sound off, so the options click plays nothing.
                play.Run("click OnOptionsClick", "click SoundButton", "click OnBackButtonClick", "background");
            }

            using var again = new Play(data);
            var output = again.Run("click OnOptionsClick", "show");
            Assert.Contains("image SoundButton: SoundButtonOff", output);
            Assert.DoesNotContain("sound SoundSource", output);
        }

        [Fact]
        public void TheTestLauncherStartsAPvpGameWithoutAClick()
        {
            using var play = new Play(launcher: true);
            var output = play.Run("show");
            Assert.Contains("screen GameUI", output);
            Assert.Contains("game Playing", output);
            // The launcher builds a PvP game with two frogs and no menu click.
            Assert.Equal(2, play.Scene.RunTimeData.CurrentGame.Frogs.Length);
        }
    }
}
