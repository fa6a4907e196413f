/*
 * Practice starts a game directly through GameStarter, while the PvP and options buttons only move
 * to other screens. Showing the menu plays the menu music.
 */
namespace GarbeRix
{
    public class MainMenuScreen : Screen
    {
        public override void OnShow()
        {
            RunTimeData.MusicManager.PlayMenu();
        }

        public void OnPracticeClick()
        {
            // Only practice checks CanTranslate; the other buttons call GoTo without that check.
            if (UI.CanTranslate)
            {
                GameStarter.StartPractice(RunTimeData, UI.AssetCollection);
            }
        }

        public void OnPvpClick()
        {
            GoTo(UI.PvpGameModeSettingsScreen);
        }

        public void OnOptionsClick()
        {
            GoTo(UI.OptionsScreen);
        }
    }
}
