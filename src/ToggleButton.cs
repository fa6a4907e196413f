/*
 * The IsOn setter keeps the sprite in step with the state. OnClick flips the state and then raises
 * StateChanged. Setting IsOn from code changes the image without raising the event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    /// <summary>
    /// An on/off button; its image shows the state.
    /// </summary>
    public class ToggleButton : MonoBehaviour
    {
        public Image Image;
        public Sprite OnSprite;
        public Sprite OffSprite;

        private bool _isOn;

        public bool IsOn
        {
            get => _isOn;
            set
            {
                _isOn = value;
                Image.sprite = _isOn ? OnSprite : OffSprite;
            }
        }

        public event Action StateChanged;

        public void OnClick()
        {
            IsOn = !IsOn;
            StateChanged?.Invoke();
        }
    }
}
