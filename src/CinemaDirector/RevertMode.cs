namespace CinemaDirector
{
    /// <summary>
    /// Cutscene Item Revert mode.
    /// </summary>
    public enum RevertMode
    {
        /// <summary>
        /// Indicates that the object should revert back to pre-played state.
        /// </summary>
        Revert,
        /// <summary>
        /// Indicates that the object should keep its post-played state.
        /// </summary>
        Finalize
    }
}
