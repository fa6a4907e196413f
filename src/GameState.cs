/*
 * Lists whether the game is playing, finished, or paused.
 */
namespace GarbeRix
{
    public enum GameState
    {
        Playing,
        Finished,
        Paused
    }
}
