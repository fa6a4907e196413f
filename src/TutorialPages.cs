/*
 * Holds the tutorial's page objects and, on Start, sets Camera.main as the world camera of every
 * listed canvas.
 */
using UnityEngine;

namespace GarbeRix
{
    public class TutorialPages : MonoBehaviour
    {
        public GameObject NoBees;
        public GameObject FirstTouch;
        public GameObject BeesFail;
        public GameObject CatchAllMessage;
        public Canvas[] Canvases = new Canvas[0];
        public void Start()
        {
            Camera camera = Camera.main;

            foreach (var canvas in Canvases)
            {
                canvas.worldCamera = camera;
            }
        }

        public void OnValidate()
        {
            // In the editor, an empty list is filled from child canvases, inactive ones included;
            // a list that already has entries is left alone.
            if (Canvases.Length == 0)
            {
                Canvases = GetComponentsInChildren<Canvas>(true);
            }
        }
    }
}
