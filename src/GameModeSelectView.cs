/*
 * Cycles a goal index through GoalCollection.Goals, activating only the GoalViews entry at that
 * index and passing it the goal; GoalCollection has to be set before Start, which sets the index
 * to 0.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// Picks the goal of a PvP game; the view at the goal's index shows its settings.
    /// </summary>
    public class GameModeSelectView : MonoBehaviour
    {
        private int _currentIndex;

        public int CurrentIndex
        {
            get => _currentIndex;
            set
            {
                _currentIndex = value;

                // One step past either end wraps: with 3 goals, 3 becomes 0 and -1 becomes 2.
                if (_currentIndex > GoalCollection.Goals.Count - 1)
                {
                    _currentIndex = 0;
                }

                if (_currentIndex == -1)
                {
                    _currentIndex = GoalCollection.Goals.Count - 1;
                }

                // Views are matched to goals by index, so each goal index needs a view at the same
                // position.
                for (int i = 0; i < GoalViews.Length; i++)
                {
                    GoalViews[i].gameObject.SetActive(i == _currentIndex);
                }

                GoalViews[_currentIndex].Set(CurrentGoal);
            }
        }

        public GoalConfig CurrentGoal => GoalCollection.Goals[_currentIndex];

        public GoalUIView[] GoalViews = new GoalUIView[0];

        [NonSerialized, HideInInspector] public GoalCollection GoalCollection;

        private void Start()
        {
            CurrentIndex = 0;
        }

        public void OnNextClick()
        {
            CurrentIndex++;
        }

        public void OnPrevClick()
        {
            CurrentIndex--;
        }
    }
}
