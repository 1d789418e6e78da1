/*
 * Pairs a settable optimisation flag with a method that performs the optimisation.
 */
using UnityEngine;

namespace CinemaDirector
{
	internal interface IOptimizable
	{
		#region Properties

	    bool CanOptimize { get; set; }

		#endregion Properties

		#region Methods

		void Optimize();

		#endregion Methods
	}
}
