namespace CinemaDirector
{
	/// <summary>
	/// Timeline track genre.
	/// </summary>
	public enum TimelineTrackGenre
	{
		GlobalTrack = 0,
	    ActorTrack = 1,
	    MultiActorTrack = 2,
	    CharacterTrack = 3,
	}
}
