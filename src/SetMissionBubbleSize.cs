/*
 * Holds inspector-set mission radius values for the player and AI, plus an AI height limit.
 */
using UnityEngine;
	
public class SetMissionBubbleSize : MonoBehaviour {
	int missionNum;
	public float missionRadius = 100.0f;
	public float missionRadiusAI = 500.0f;
	public float missionAIHeightLimit = 400f;
}
