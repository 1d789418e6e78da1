namespace CinemaDirector
{
	/// <summary>
	/// ShotBegins event handler.
	/// </summary>
	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

	/// <summary>
	/// ShotEnds event handler.
	/// </summary>
	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
