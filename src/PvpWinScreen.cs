/*
 * Result screen for a PvP match: it writes each frog's points into the matching ResultView, marks
 * winner or loser, triggers the frogs' win or lose reactions and plays the win or tie jingle
 * before showing itself. Restart and back-to-menu act only while a game exists and UI.CanTranslate
 * is true.
 */
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
    public class PvpWinScreen : Screen
    {
        public ResultView[] ResultViews = new ResultView[0];

        public void Show(Frog[] frogs)
        {
            var winnerIndex = WinnerIndex(frogs);
            // A tie needs at least two frogs all on the first frog's score; then every frog is
            // treated as a winner.
            var standoff = frogs.Length > 1 && frogs.All(x => x.Points == frogs[0].Points);

            // Frogs beyond the number of result views are not marked.
            for (int i = 0; i < frogs.Length && i < ResultViews.Length; i++)
            {
                var frog = frogs[i];
                var resultView = ResultViews[i];

                resultView.Set(frog.Points);

                if (i == winnerIndex || standoff)
                {
                    resultView.SetWinner(true);
                    frog.PlayWinner();
                }
                else
                {
                    resultView.SetWinner(false);
                    frog.PlayLoser();
                }
            }

            if (standoff)
            {
                RunTimeData.MusicManager.PlayTied();
            }
            else
            {
                RunTimeData.MusicManager.PlayWin();
            }

            UI.Show(this);
        }

        private int WinnerIndex(Frog[] frogs)
        {
            var maxPoints = -1;
            var maxIndex = -1;

            for (int i = 0; i < frogs.Length; i++)
            {
                // Strict comparison keeps the first frog among equal top scores, e.g. points 4, 7,
                // 7 give index 1; an empty array gives -1.
                if (frogs[i].Points > maxPoints)
                {
                    maxPoints = frogs[i].Points;
                    maxIndex = i;
               }
            }
            return maxIndex;
        }

        public void Hide()
        {
            GoTo(UI.GameUI);
        }

        public void OnRestartClick()
        {
            if (UI.CanTranslate && RunTimeData.CurrentGame)
            {
                GameStarter.Restart(RunTimeData, UI.AssetCollection);
                GoTo(UI.GameUI);
            }
        }
        
        public void BackToMenu()
        {
            if (UI.CanTranslate && RunTimeData.CurrentGame)
            {
                GoTo(UI.MainMenuScreen);
                GameStarter.Finish(RunTimeData);
            }
        }
    }
}
