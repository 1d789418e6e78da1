/*
 * Runs a take-off mission. On any level load except "Book", it spawns the player at the
 * PlaneTakeOffLocator position. Once unpaused, it sends MissionComplete when the plane's height
 * passes takeOffDistanceAmount.
 */
using UnityEngine;

public class TakeOffMission : MonoBehaviour
{
private PlaneManager planeManager;
private GameObject player;
private bool pause = true;
/// <summary>
/// A world-space y threshold with a strict test: y = 170 does not complete, and y = 170.5 does.
/// </summary>
private float takeOffDistanceAmount = 170;

    void OnLevelWasLoaded () 
    {
        if(Application.loadedLevelName == "Book")
        {
            // Destroy myself
            Destroy(this);
        }
        else
        {
            planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
            
            // Send Message
            GameObject.Find("MissionText").SendMessage("SentMissionText", "Take Off from the Run Way!");
      
            // Player
            player = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("PlaneTakeOffLocator").transform.position, Quaternion.identity) as GameObject;   
            player.tag = "planePlayer";
            player.name = "Player";
	        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");   
        }   
    }


    void Update () 
    { 
        if(!pause)
        {
            // Not latched, so MissionComplete is sent every unpaused frame the plane stays above
            // 170.
            if(player != null && player.transform.position.y > takeOffDistanceAmount)
            {
                GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
            }
        }
    }


    /// <summary>
    /// Private, so it is reached by name through messaging. The pause starts true, so Update waits
    /// for a false value.
    /// </summary>
    void isPaused(bool paused)
    {
        pause = paused;
    }     
}
