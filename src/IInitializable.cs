/*
 * Declares one parameterless Init method for setup that implementers provide.
 */
namespace GarbeRix
{
    public interface IInitializable
    {
        void Init();
    }
}
