/*
 * Serializable container for state shared by screens and game logic: options, the running game and
 * the background, music and sound managers.
 */
using System;

namespace GarbeRix
{
    [Serializable]
    public class RunTimeData
    {
        public OptionsState Options = new OptionsState();
        public BackgroundManager BackgroundManager;
        public Game CurrentGame;
        public MusicManager MusicManager;
        public SoundManager SoundManager;
    }
}
