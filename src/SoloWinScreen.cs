/*
 * Result screen for a single-player game. Show toggles the win or lose view and plays the matching
 * jingle; a win with a sprite first shows a popup with that icon, and OnPopupClick then swaps to
 * the regular win view, while a win without a sprite goes straight to it. Leaving or restarting
 * works only while a game exists and UI.CanTranslate is true.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class SoloWinScreen : Screen
    {
        public GameObject Lose;
        public Image PopupIcon;
        public GameObject PopupRoot;
        public GameObject Win;
        public GameObject WinRoot;

        public void Show(bool isWin, Sprite sprite)
        {
            Lose.gameObject.SetActive(!isWin);
            Win.gameObject.SetActive(isWin);
            PopupRoot.gameObject.SetActive(false);
            WinRoot.gameObject.SetActive(false);

            if (isWin)
            {
                RunTimeData.MusicManager.PlayWin();
                PopupIcon.sprite = sprite;
                PopupRoot.gameObject.SetActive(sprite != null);
                WinRoot.gameObject.SetActive(sprite == null);
            }
            else
            {
                RunTimeData.MusicManager.PlayLose();
            }

            UI.Show(this);
        }

        public void OnGoToMapClick()
        {
            if (RunTimeData.CurrentGame && UI.CanTranslate)
            {
                // The game is finished before GoTo runs, and GoTo can still refuse the switch if
                // this screen is not current or its director is playing.
                GameStarter.Finish(RunTimeData);
                GoTo(UI.MainMenuScreen);
            }
        }

        public void OnRestartClick()
        {
            if (RunTimeData.CurrentGame && UI.CanTranslate)
            {
                GameStarter.Restart(RunTimeData, UI.AssetCollection);
                GoTo(UI.GameUI);
            }
        }

        public void OnPopupClick()
        {
            PopupRoot.gameObject.SetActive(false);
            WinRoot.gameObject.SetActive(true);
        }

        public void BackToMenu()
        {
            if (RunTimeData.CurrentGame && UI.CanTranslate)
            {
                GameStarter.Finish(RunTimeData);
                GoTo(UI.MainMenuScreen);
            }
        }
    }
}
