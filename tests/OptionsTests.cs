/*
 * Checks the options screen and what it changes: sound and music toggles, the store flow for the
 * paid skin set, a stored skin out of range, and the advertisement every fifth game. Purchases go
 * through UnityPurchasing, which declines unless CompletePurchaseForTest is called. A bought set
 * changes the background, button sounds, tutorial pages, frogs and bugs. Play's printed output and
 * the saved options are the evidence throughout.
 */
using System.IO;
using System.Linq;
using GarbeRix;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class OptionsTests
    {
        [Fact]
        public void SoundAndMusicTurnOffAndOnAndTheRestoreButtonIsHiddenOffIPhone()
        {
            using var play = new Play();
            // Button clicks made before sound is switched off still print the button sound, so
            // those lines are stripped. Nothing else in eight seconds of play may print a sound
            // line.
            var output = play.Run("click OnOptionsClick", "click SoundButton", "click MusicButton", "click OnBackButtonClick",
                "click OnPvpClick", "click OnStartButtonClick", "wait 8");
            Assert.DoesNotContain("sound", output.Replace("sound SoundSource: Button", ""));
            // Host prints "no active button" when the named button is inactive, which is how the
            // hidden restore button shows up.
            Assert.Contains("no active button OnRestoreButton", play.Run("click OnPauseClick", "click GoToMenu", "click OnOptionsClick", "click OnRestoreButton"));

            // Switching both toggles back shows the On images, unmutes the music source, and makes
            // the next button click audible again.
            output = play.Run("click SoundButton", "click MusicButton", "show");
            Assert.Contains("image SoundButton: SoundButtonOn", output);
            Assert.Contains("image MusicButton: MusicButtonOn", output);
            Assert.False(play.Scene.EntryPoint.AssetCollection.MusicSource.mute);
            Assert.Contains("sound SoundSource: Button", play.Run("click OnBackButtonClick"));
        }

        [Fact]
        public void TheStoreAnswersUnpaidAndTheErrorPopupShowsWhy()
        {
            using var play = new Play();
            // Picking the paid set opens the buy screen with its price. The purchase is declined,
            // and the error text names the reason.
            var output = play.Run("click OnOptionsClick", "click Skin1", "show", "click OnBuyClick", "show");

            Assert.Contains("screen BuyScreen", output);
            Assert.Contains("label Price: $1.99", output);
            Assert.Contains("label ErrorText: Purchase Fail reason: PaymentDeclined", output);
            Assert.DoesNotContain("label Loading", output);
            // A declined purchase changes neither the bought flag nor the chosen skin.
            Assert.False(play.Scene.RunTimeData.Options.SkinBought);
            Assert.Equal(0, play.Scene.RunTimeData.Options.Skin);
            Assert.Contains("screen MainMenuScreen", play.Run("click OnBackButtonClick", "show"));
        }

        [Fact]
        public void ABoughtSetIsChosenAndChangesFrogsBugsSoundsTutorialAndBackground()
        {
            using var play = new Play();
            play.Run("click OnOptionsClick", "click Skin1", "click OnBuyClick");
            // Completing the purchase of the product id finishes the buy: the set is marked
            // bought, chosen as skin 1, and the menu returns.
            UnityPurchasing.CompletePurchaseForTest(BuyScreen.Id);
            var options = play.Scene.RunTimeData.Options;

            Assert.True(options.SkinBought);
            Assert.Equal(1, options.Skin);
            Assert.Contains("screen MainMenuScreen", play.Run("show"));
            Assert.Equal("HumanPondBackground(Clone)", play.Scene.RunTimeData.BackgroundManager.CurrentBackground.name);
            // Choosing skin 0 swaps the background at once. Choosing skin 1 again needs no buy
            // screen and uses the set's own button sound.
            play.Run("click OnOptionsClick", "click Skin0");
            Assert.Equal("PondBackground(Clone)", play.Scene.RunTimeData.BackgroundManager.CurrentBackground.name);
            Assert.Contains("sound SoundSource: HumanButton", play.Run("click Skin1"));

            Assert.Contains("sound SoundSource: HumanButton", play.Run("click OnBackButtonClick", "click OnPracticeClick"));
            // The tutorial has not been shown yet, so practice opens it, with the bought set's
            // tutorial pages, frog and bugs.
            Assert.Contains("label FirstTouch", play.Run("show"));
            Assert.Equal("HumanPondBackground(Clone)", play.Scene.RunTimeData.BackgroundManager.CurrentBackground.name);
            Assert.Single(play.Game.GetComponentsInChildren<TutorialPages>(), p => p.name == "HumanTutorialPages(Clone)");
            Assert.Equal("HumanFrog(Clone)", play.Game.Frogs[0].name);
            Assert.All(Object.FindObjectsOfType<Enemy>(), e => Assert.Equal("HumanBug(Clone)", e.name));
        }

        [Fact]
        public void AStoredSkinPastTheListFallsBackToTheFreeSet()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            // A stored skin of 5 lies beyond the skin list. Start falls back to skin 0 and its
            // pond background, and still plays the menu music.
            File.WriteAllText(Path.Combine(data, "options"), "{\"Skin\":5}");
            using var play = new Play(data);

            Assert.Contains("sound MusicSource: MenuTheme", play.Started);
            Assert.Equal(0, play.Scene.RunTimeData.Options.Skin);
            Assert.Equal("PondBackground(Clone)", play.Scene.RunTimeData.BackgroundManager.CurrentBackground.name);
        }

        [Fact]
        public void ThePaidSetOpensTheBuyScreenUntilItIsBought()
        {
            using var play = new Play();
            Assert.Contains("screen BuyScreen", play.Run("click OnOptionsClick", "click Skin1", "show"));
            play.Run("click OnBackButtonClick");
            // Setting the bought flag directly is enough: Skin1 is then chosen on the options
            // screen with no buy screen.
            play.Scene.RunTimeData.Options.SkinBought = true;
            var output = play.Run("click OnOptionsClick", "click Skin1", "show");

            Assert.Contains("screen OptionsScreen", output);
            Assert.Contains("image Skin1Selected: Selected", output);
            Assert.Equal(1, play.Scene.RunTimeData.Options.Skin);
        }

        [Fact]
        public void EveryFifthFinishedGameShowsAnAdvertisement()
        {
            using var play = new Play();
            // Each pass starts a PvP game and leaves it through pause to the menu. Leaving that
            // way counts as a played game.
            var output = Enumerable.Range(0, 5).Select(_ =>
                play.Run("click OnPvpClick", "click OnStartButtonClick", "click OnPauseClick", "click GoToMenu")).ToArray();

            Assert.All(output.Take(4), o => Assert.DoesNotContain("advertisement", o));
            Assert.Contains("advertisement shown", output[4]);
            // Only the fifth game prints the advertisement. The played-games counter is kept in
            // PlayerPrefs under GamePlayed.
            Assert.Equal(5, PlayerPrefs.GetInt("GamePlayed"));
        }
    }
}
