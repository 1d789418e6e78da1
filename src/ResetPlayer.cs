/*
 * Button handlers for a crash: one recentres the "Player" plane, the other flags it to ask for
 * respawn and unpauses gameplay by message.
 */
using UnityEngine;

public class ResetPlayer : MonoBehaviour {
    private PlaneMovement planemovement;


	// Use this for initialization
	void Start () {
        planemovement = GameObject.Find("Player").GetComponent<PlaneMovement>();
	}
	public void ResetPlayerFromCrash()
    {
        planemovement.ResetPlaneToCenter();
    }

    public void ResetContinueCrash()
    {
        planemovement.askPlayerForRespawn = true;
        GameObject.Find("GamePlayManager").SendMessage("PauseGame", false);
    }
}
