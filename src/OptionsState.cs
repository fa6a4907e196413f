/*
 * Serializable set of player settings and progress, read and written directly by the screens
 * through RunTimeData.Options.
 */
using System;

namespace GarbeRix
{
    [Serializable]
    public class OptionsState
    {
        public bool MusicOn = true;
        public bool SoundOn = true;
        public int Skin;
        public bool SkinBought;
        public int CompletedLevels;
        public bool TutorialShown;
    }
}
