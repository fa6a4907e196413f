namespace GarbeRix
{
    /// <summary>
    /// Declares one parameterless TearDown method for cleanup that implementers provide.
    /// </summary>
    public interface ITearDown
    {
        void TearDown();
    }
}
