/*
 * Shows one points label per frog. The label is chosen by the frog's index in the array passed to
 * Init, so PointLabels must be at least as long as that array. Init subscribes to each frog's
 * PointsChanged and shows the current points at once. TearDown unsubscribes from every frog and
 * empties the list.
 */
using System;
using TMPro;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// The screen over a running match: each frog's points, the timer bar and the pause button.
    /// </summary>
    public class GameUI : Screen, ITearDown
    {
        public TextMeshProUGUI[] PointLabels = new TextMeshProUGUI[0];
        public RectTransform TimerTransform;

        private Frog[] _frogs = new Frog[0];

        public void Init(Frog[] frogs)
        {
            // Drops the handlers of any earlier frogs first, so calling Init again never
            // subscribes twice.
            TearDown();
            _frogs = frogs;
            foreach (var frog in _frogs)
            {
                frog.PointsChanged += OnPointsChanged;
                OnPointsChanged(frog, frog.Points);
            }
        }

        private void OnPointsChanged(Frog frog, int points)
        {
            PointLabels[Array.IndexOf(_frogs, frog)].text = points.ToString();
        }

        public void TearDown()
        {
            foreach (var frog in _frogs)
            {
                frog.PointsChanged -= OnPointsChanged;
            }

            _frogs = new Frog[0];
        }

        public void OnPauseClick()
        {
            // Pausing needs a running game; CurrentGame is null after GameStarter.Finish.
            if (UI.CanTranslate && RunTimeData.CurrentGame)
            {
                RunTimeData.CurrentGame.State = GameState.Paused;
                GoTo(UI.PauseScreen);
            }
        }
    }
}
