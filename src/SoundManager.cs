/*
 * Plays short one-shot effects for game events through one AudioSource, taking clips from the
 * current skin's sound collection on each call. Every effect passes through Play, which drops the
 * sound while OptionsState.SoundOn is off, so unlike the music no update call is needed when the
 * option changes. Spawn effects play at half volume and the eaten sound at 1.3 times.
 */
using UnityEngine;

namespace GarbeRix
{
    public class SoundManager
    {
        private readonly AudioSource _audioSource;
        private readonly FrogSkinCollection _frogSkinCollection;

        private readonly OptionsState _optionsState;

        public SoundManager(FrogSkinCollection frogSkinCollection,
            AudioSource audioSource, OptionsState optionsState)
        {
            _frogSkinCollection = frogSkinCollection;
            _audioSource = audioSource;
            _optionsState = optionsState;
        }

        private SoundCollection SoundCollection => _frogSkinCollection.CurrentSkin.SoundCollection;

        public void PlayButton()
        {
            Play(SoundCollection.Buttons.Random());
        }

        /// <summary>
        /// One-shot playback overlaps any sound already playing on the source, and volumeScale
        /// multiplies the source volume, e.g. 0.5 halves it.
        /// </summary>
        private void Play(AudioClip audioClip, float volumeScale = 1f)
        {
            if (_optionsState.SoundOn)
            {
                _audioSource.PlayOneShot(audioClip, volumeScale);
            }
        }

        public void PlayTongueThrown()
        {
            Play(SoundCollection.TongueThrown);
        }

        public void PlayEaten()
        {
            Play(SoundCollection.PreyEaten, 1.3f);
        }

        public void PlayCaught()
        {
            Play(SoundCollection.PreyCaught);
        }

        public void PlayFrogTouched()
        {
            Play(SoundCollection.FrogSelected);
        }

        public void PlayEnemySpawned()
        {
            Play(SoundCollection.EnemySpawned, 0.5f);
        }

        public void PlayBeeSpawned()
        {
            Play(SoundCollection.BeeSpawned, 0.5f);
        }

        public void PlayFlySpawned()
        {
            Play(SoundCollection.FlySpawned, 0.5f);
        }

        public void PlayEatenBad()
        {
            Play(SoundCollection.BeeEaten);
        }
    }
}
