namespace CinemaDirector
{
	/// <summary>
	/// Playback mode.
	/// </summary>
	public enum PlaybackMode
	{
	    /// <summary>
	    /// Do not play the cutscene.
	    /// </summary>
	    Disabled = 0,
	    /// <summary>
	    /// Play the cutscene at run-time.
	    /// </summary>
	    Runtime = 1,
	    /// <summary>
	    /// Play the cutscene in the editor.
	    /// </summary>
	    EditMode = 2,
	    /// <summary>
	    /// Play the cutscene in edit and run-time.
	    /// </summary>
	    RuntimeAndEdit = 3
	}
}
