/*
 * Base class for UI screens. Inject must be called before use: it stores the UI and RunTimeData,
 * attaches the click sound to every listed button and then calls the OnInject hook. GoTo switches
 * only from the current screen, while its director is not playing and the UI allows a transition,
 * so clicks during an animation are ignored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace GarbeRix
{
    public class Screen : MonoBehaviour
    {
        public Button[] Buttons;
        public PlayableDirector Director;
        public PlayableAsset HideAnimation;
        public PlayableAsset ShowAnimation;

        protected UI UI { get; private set; }

        protected RunTimeData RunTimeData { get; private set; }

        protected virtual void OnValidate()
        {
            // In the editor an empty list is filled from all child Buttons, inactive ones
            // included.
            if (Buttons == null || !Buttons.Any())
            {
                Buttons = GetComponentsInChildren<Button>(true);
            }
        }

        public void Inject(UI ui, RunTimeData runTimeData)
        {
            UI = ui;
            RunTimeData = runTimeData;

            foreach (var button in Buttons)
            {
                button.onClick.AddListener(runTimeData.SoundManager.PlayButton);
            }

            OnInject();
        }

        protected virtual void OnInject()
        {
        }

        public virtual void OnShow()
        {
        }

        public void GoTo(Screen nextScreen)
        {
            if (UI.CurrentScreen == this && Director.state != PlayState.Playing && UI.CanTranslate)
            {
                UI.Show(nextScreen);
            }
        }
    }
}
