/*
 * Runs a spotting mission in which the player's plane flies itself. On any level load except
 * "Book", it hides the main camera and spawns the player plane with AI and follow mode on. It
 * fills the plane's route with scene markers SpottingMissionTarget0 to SpottingMissionTarget4 and
 * starts it toward marker 0. It turns on the back-seat camera and turns off the arrow, the
 * crosshair and braking. Update is empty, so this class sends no completion or failure message
 * itself.
 */
using UnityEngine;

public class SpottingMission : MonoBehaviour 
{
private GameObject player; 
private PlaneManager planeManager;
private bool pause = true;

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

            // Send Text
            GameObject.Find("MissionText").SendMessage("SentMissionText", "Spot the Enemy Buildings!");

            // Hide Main Camera
            GameObject.Find("Main Camera").SetActive(false);

            player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(-250, 400, -1500), Quaternion.identity) as GameObject;  
            player.name = "Player";                        
            player.tag = "planePlayer";
            // isAI and aiFollowMode are both set on the player's own plane, so it steers by the
            // follow targets given below.
            player.GetComponent<PlaneMovement>().isAI = true;
            player.GetComponent<PlaneMovement>().aiFollowMode = true;
            player.GetComponent<PlaneMovement>().shootMode = 3;
            
            for (int i = 0; i < 5; i++)
            {
            // This writes by index, so followTargetsList must already have at least five slots. A
            // missing marker makes Find return null and throws.
            player.GetComponent<PlaneMovement>().followTargetsList[i] = GameObject.Find("SpottingMissionTarget" + i).transform;
            }

            // The current target and the follow position both start at marker 0, matching the
            // first route entry.
            player.GetComponent<PlaneMovement>().targetCurrent = GameObject.Find("SpottingMissionTarget0").transform;
            player.GetComponent<PlaneMovement>().aiTargetPositionFollow = GameObject.Find("SpottingMissionTarget0").transform.position; 
           
            // This turns on the camera inside the plane after the main camera was deactivated
            // above.
            player.transform.Find("BackSeatCamera").gameObject.SetActive(true);
            player.transform.Find("Poly/Arrow").gameObject.SetActive(false);     
            player.transform.Find("Poly/crosshair").gameObject.SetActive(false);      
            player.GetComponent<PlaneMovement>().canBrake = false;
            
	        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");    
        }

    }

    void Update () 
    {
       
    }

    void isPaused(bool paused)
    {
        pause = paused;
    }     
}
