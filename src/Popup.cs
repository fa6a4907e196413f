/*
 * Animated popup that plays one of two timeline assets through its PlayableDirector. Showing
 * activates the object first so the director can run; hiding only plays the Hide asset.
 */
using UnityEngine;
using UnityEngine.Playables;

namespace GarbeRix
{
    public class Popup : MonoBehaviour
    {
        public PlayableAsset Hide;
        public PlayableDirector PlayableDirector;
        public PlayableAsset Show;

        public UI UI { get; set; }
        public RunTimeData RunTimeData { get; set; }

        public void ShowAnimation()
        {
            gameObject.SetActive(true);
            PlayableDirector.Play(Show);
        }

        public void HideAnimation()
        {
            PlayableDirector.Play(Hide);
        }
    }
}
