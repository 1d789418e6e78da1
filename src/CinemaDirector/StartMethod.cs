namespace CinemaDirector
{
	/// <summary>
	/// Start Method.
	/// </summary>
	public enum StartMethod
	{ 
	    /// <summary>
	    /// Cutscene plays on cutscene.Play().
	    /// </summary>
	    OnStart = 0,
	    /// <summary>
	    /// Cutscene plays when a trigger is entered defined by cutscene.trigger.
	    /// </summary>
	    OnTrigger = 1,
	    /// <summary>
	    /// Cutscene cannot be started.  It will need to be started manually.
	    /// </summary>
	    None = 2   
	}
}
