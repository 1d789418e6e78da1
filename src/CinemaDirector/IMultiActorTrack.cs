/*
 * Exposes the list of actor Transforms for a track that works on several actors at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
  /// <summary>
  /// IMulti Actor Track.
  /// </summary>
  public interface IMultiActorTrack
  {
	#region Public Properties

	List<Transform> Actors { get; }

	#endregion Public Properties
  }
}
