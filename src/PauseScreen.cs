/*
 * Pause menu whose buttons either end the current game and return to the main menu, or resume
 * play, each acting only while UI.CanTranslate allows a transition.
 */
namespace GarbeRix
{
    public class PauseScreen : Screen
    {
        public void GoToMenu()
        {
            if (UI.CanTranslate)
            {
                GoTo(UI.MainMenuScreen);
                GameStarter.Finish(RunTimeData);
            }
        }

        public void BackToGame()
        {
            if (UI.CanTranslate)
            {
                GoTo(UI.GameUI);
                RunTimeData.CurrentGame.State = GameState.Playing;
            }
        }
    }
}
