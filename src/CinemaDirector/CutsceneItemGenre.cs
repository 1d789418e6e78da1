namespace CinemaDirector
{
	/// <summary>
	/// Cutscene item genre.
	/// </summary>
	public enum CutsceneItemGenre
	{
		/// <summary>
		/// The cutscene will look for the actor director to use.
		/// </summary>
		ActorItem = 0,
	    /// <summary>
	    /// The cutscene will attempt to play an audio clip.
	    /// </summary>
	    AudioClipItem = 1,
	    /// <summary>
	    /// Indicates that the cutscene should prepare for a shot.
		/// This is the only class with elements that play in both edit and run-time.
	    /// </summary>
	    CameraShot = 2,
	    /// <summary>
	    /// Indicates that the cutscene should evaluate a clip based on its definition.
	    /// </summary>
	    CurveClipItem = 3,
	    /// <summary>
	    /// This should be an intent that the clip has no context to an actor.
		/// The cutscene will attempt to find this all by itself.
	    /// </summary>
	    GlobalItem = 4,
		/// <summary>
		/// The mecanim item.
		/// </summary>
		MecanimItem = 5,
		/// <summary>
		/// The multi actor curve clip item.
		/// </summary>
		MultiActorCurveClipItem = 6,
		/// <summary>
		/// The transform item.
		/// </summary>
		TransformItem = 7,
		/// <summary>
		/// The component item.
		/// </summary>
		ComponentItem = 8,
	}
}
