/*
 * Starts a game from a configured GameConfig when the scene starts, using the scene's EntryPoint
 * assets and runtime data; the editor fills EntryPoint automatically when unset.
 */
using UnityEngine;

namespace GarbeRix
{
    public class TestGameLauncher : MonoBehaviour
    {
        public GameConfig Config;
        public EntryPoint EntryPoint;

        private void Start()
        {
            GameStarter.StartGame(Config, EntryPoint.AssetCollection, EntryPoint.RunTimeData);
        }

        private void OnValidate()
        {
            if (!EntryPoint)
            {
                EntryPoint = FindObjectOfType<EntryPoint>();
            }
        }
    }
}
