/*
 * Lists the game modes: none, solo, or player versus player.
 */
namespace GarbeRix
{
    public enum GameMode
    {
        None,
        Solo,
        Pvp
    }
}
