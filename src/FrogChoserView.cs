/*
 * A UI picker that steps through the current skin set's frog skins with next and previous,
 * wrapping at both ends. It shows the selected icon and raises IndexChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class FrogChoserView : MonoBehaviour
    {
        private int _currentIndex;

        public Image FrogIcon;

        /// <summary>
        /// Not serialized, so it must be assigned before the view is enabled or the index changes,
        /// because UpdateState reads it.
        /// </summary>
        [NonSerialized] 
        public FrogSkinCollection FrogSkinCollection;
        public GameObject Lock;

        
        public event Action<FrogChoserView> IndexChanged;

        public int CurrentIndex
        {
            get => _currentIndex;
            set
            {
                _currentIndex = value;
                UpdateState();
                // Fires after UpdateState, so handlers read the already wrapped index.
                IndexChanged?.Invoke(this);
            }
        }

        private void UpdateState()
        {
            // With 3 skins, any index of 3 or more wraps to 0, and any negative index goes to 2.
            if (_currentIndex >= FrogSkinCollection.Skins.Count)
            {
                _currentIndex = 0;
            }
            else if (_currentIndex < 0)
            {
                _currentIndex = FrogSkinCollection.Skins.Count - 1;
            }
            var target = FrogSkinCollection.Skins[_currentIndex];
            FrogIcon.sprite = target.Icon;
        }

        public void OnEnable()
        {
            UpdateState();
        }

        public void OnNext()
        {
            CurrentIndex++;
        }

        public void OnPrev()
        {
            CurrentIndex--;
        }
    }
}
