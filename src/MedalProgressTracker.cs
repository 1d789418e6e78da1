/*
 * Defines the medal kinds, the mission data handed to medals, and the progress check that each
 * medal implements.
 */
using UnityEngine;

public enum MedalType
{
	ACCURACY,
	SPEED,
	HEALTH,
	KILLS,
	BOMBING,
	ALLY,
	NO_RELOAD,
	ACE,
	BOSSES,
	STARS
}

public struct MissionInfo
{
	public float percentOfSpeedGoal;
}

public interface IMedal
{
	bool CheckProgress(PlaneMovement _planeController, MissionInfo _info);
}

