namespace CinemaDirector.Helpers
{
	/// <summary>
	/// Revertable interface.
	/// </summary>
	internal interface IRevertable
    {
        #region Methods

        /// <summary>
        /// What the object is to do when the cutscene is edited.
        /// </summary>
        RevertMode EditorRevertMode { get; set; }
        /// <summary>
        /// What the object is to do when the cutscene is played.
        /// </summary>
        RevertMode RuntimeRevertMode { get; set; }
        /// <summary>
        /// Handles caching the state of an object.
        /// </summary>
        /// <returns>RevertInfo[]</returns>
        RevertInfo[] CacheState();

        #endregion Methods
    }
}
