/*
 * Exposes the single actor Transform that an actor track works on.
 */
using UnityEngine;

namespace CinemaDirector
{
  /// <summary>
  /// IActor Track.
  /// </summary>
  public interface IActorTrack
    {
        #region Public Properties

        Transform Actor { get; }

        #endregion Public Properties
    }
}
