/*
 * Declares the handler signature for cutscene events that carry CutsceneEventArgs.
 */
namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
