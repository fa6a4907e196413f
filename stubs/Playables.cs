// Stand-in for Unity's Timeline (UnityEngine.Playables): an asset is one activation track that
// shows or hides the object its director binds, over a duration.
// Written for this project from what its scripts call; it is not Unity's code.
namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableAsset : ScriptableObject
    {
        /// <summary>What the activation track does to the bound object: true shows it.</summary>
        public bool Shows;
        public float Duration;
    }

    public class PlayableDirector : Behaviour
    {
        public GameObject Binding;
        private int _playId;

        public PlayState state { get; private set; }

        /// <summary>Shows the bound object at once, or hides it when the asset ends; the state is
        /// Playing until then.</summary>
        public void Play(PlayableAsset asset)
        {
            if (asset == null) return;
            int id = ++_playId;
            if (asset.Shows) Binding.SetActive(true);
            float left = asset.Duration;
            state = PlayState.Playing;
            bool Tick(float deltaTime)
            {
                if (id != _playId || !this) return false;
                left -= deltaTime;
                if (left > 0) return true;
                state = PlayState.Paused;
                if (!asset.Shows) Binding.SetActive(false);
                return false;
            }

            if (Tick(0)) EngineLoop.Tickers.Add(Tick);
        }
    }
}
