/*
 * Plays theme music and result jingles through one AudioSource, using clips from the current
 * skin's sound collection. The music option is enforced only by muting the source, so UpdateState
 * must run after OptionsState.MusicOn changes; the constructor calls it once. The result methods
 * pause the theme, fire a one-shot jingle and schedule the theme to play again a second before the
 * jingle ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class MusicManager
    {
        private readonly FrogSkinCollection _frogSkinCollection;
        private readonly AudioSource _audioSource;

        private readonly OptionsState _optionsState;

        public MusicManager(FrogSkinCollection frogSkinCollection,
            AudioSource audioSource, OptionsState optionsState)
        {
            _frogSkinCollection = frogSkinCollection;
            _audioSource = audioSource;
            _optionsState = optionsState;

            UpdateState();
        }

        /// <summary>
        /// Read on every call, so a skin change takes effect on the next clip without rebuilding
        /// the manager.
        /// </summary>
        private SoundCollection SoundCollection => _frogSkinCollection.CurrentSkin.SoundCollection;

        public void UpdateState()
        {
            _audioSource.mute = !_optionsState.MusicOn;
        }

        public void PlayMenu()
        {
            Play(SoundCollection.MenuTheme);
        }

        public void PlayGame()
        {
            Play(SoundCollection.GameTheme);
        }

        public void Play(AudioClip audioClip)
        {
            // Asking for the clip already assigned only starts it if it is stopped, so the theme
            // is not restarted from the beginning.
            if (_audioSource.clip == audioClip)
            {
                if (!_audioSource.isPlaying)
                {
                    _audioSource.Play();
                }

                return;
            }

            _audioSource.clip = audioClip;
            _audioSource.Play();
        }

        public void PlayWin()
        {
            _audioSource.Pause();
            _audioSource.PlayOneShot(SoundCollection.WinSound);
            // Example: a 4 s win clip schedules the theme after 3 s, overlapping the jingle's last
            // second.
            _audioSource.PlayDelayed(SoundCollection.WinSound.length - 1f);
        }

        public void PlayLose()
        {
            _audioSource.Pause();
            _audioSource.PlayOneShot(SoundCollection.LoseSound);
            _audioSource.PlayDelayed(SoundCollection.LoseSound.length - 1f);
        }

        public void PlayTied()
        {
            _audioSource.Pause();
            _audioSource.PlayOneShot(SoundCollection.TiedSound);
            _audioSource.PlayDelayed(SoundCollection.TiedSound.length - 1f);
        }
    }
}
