/*
 * Declares UpdateTime, which receives an elapsed time delta as a float.
 */
namespace GarbeRix
{
    public interface IUpdatable
    {
        void UpdateTime(float delta);
    }
}
