// Stand-in for Unity's audio and drawing components (UnityEngine). The speaker prints each clip it
// starts; drawing is not rebuilt: renderers, sprites, animators, particles and canvases only hold
// the values they are given. Written for this project; it is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder clip: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length = 1)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>A blank placeholder picture with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        private bool _playing;
        private float _delay = -1;

        public bool isPlaying => _playing;

        public void Play()
        {
            _delay = -1;
            _playing = true;
            Speak(clip);
        }

        public void Pause() => _playing = false;

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Speak(oneShot);

        public void PlayDelayed(float delay)
        {
            bool waiting = _delay >= 0;
            _delay = delay;
            if (waiting) return;
            EngineLoop.Tickers.Add(dt =>
            {
                if (!this || _delay < 0) return false;
                _delay -= dt;
                if (_delay < 0) Play();
                return _delay >= 0;
            });
        }

        private void Speak(AudioClip audioClip)
        {
            if (!mute && audioClip) Console.WriteLine($"sound {name}: {audioClip.name}");
        }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public Vector3[] Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => Positions[index] = position;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => Parameters[name] = true;
        public void SetBool(string name, bool value) => Parameters[name] = value;
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule { duration = 1 };

        [Serializable]
        public struct MainModule
        {
            public float duration;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
