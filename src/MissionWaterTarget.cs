/*
 * Runs a mission in which four floating enemy targets must be cleared. On any level load except
 * "Book", it shows the goal text, spawns the targets at fixed coordinates with a foam effect on
 * each, places the player at a fixed point, and asks the plane manager to rebuild its list. Update
 * reports completion when AreThereAnyPlanesLeft(false) is false and the player exists, but only
 * after an isPaused(false) message clears the starting pause.
 */
using UnityEngine;

public class MissionWaterTarget : MonoBehaviour 
{
private PlaneManager planeManager;
private GameObject player;
private Vector3[] waterTargetSpawnPositions = new Vector3[4];
private bool pause = true;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	private void GetAISpawnLocations()
      {
		waterTargetSpawnPositions[0] = new Vector3 (-4320, 12, -543); 		
        waterTargetSpawnPositions[1] = new Vector3 (-3760, 12, 650); 		
        waterTargetSpawnPositions[2] = new Vector3 (-5200, 12, -960);  
        waterTargetSpawnPositions[3] = new Vector3 (-5880, 12, -300);                         
    }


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
            GameObject.Find("MissionText").SendMessage("SentMissionText", "Defeat the Enemy Water Targets!");

            // Must run before the loop, because until then every entry is the zero vector and all
            // four targets would stack at the origin.
            GetAISpawnLocations();
             // Bound 4 equals the array length set on the field.
             for (int i = 0; i < 4; i++)
             {
                GameObject water = Instantiate(Resources.Load("3DGame/WaterTarget"), waterTargetSpawnPositions[i], Quaternion.identity) as GameObject;
                water.tag = "planeBuildingEnemy"; 
                // The foam is placed at the target's FoamParticleLocator child, then parented so
                // it moves with the target and is removed along with it.
                GameObject foamParticles = Instantiate(Resources.Load("3DGame/FoamWaterParticleSystem"), water.transform.Find("FoamParticleLocator").transform.position, Quaternion.identity) as GameObject;
                 foamParticles.transform.parent = water.transform;
                        // Large particles (size 200) at only 5 per second.
                        foamParticles.GetComponent<ParticleSystem>().startSize = 200;      
                        foamParticles.GetComponent<ParticleSystem>().emissionRate = 5;                    
             }      
            
            // Player
            player = Instantiate(Resources.Load("3DGame/plane"), new  Vector3(-4600, 125, -380), Quaternion.Euler(0, 270, 0)) as GameObject;   
            player.tag = "planePlayer";
            player.name = "Player";
	        // Sent after the targets and the player are created.
	        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
        }
    }
	
	// Update is called once per frame
    void Update () 
    {       
        // Not latched: MissionComplete repeats on every unpaused frame while both conditions hold.
        if(!pause && planeManager.AreThereAnyPlanesLeft(false) == false && player != null)
        {
            GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
        }
    }


    void isPaused(bool paused)
    {
        pause = paused;
    }    
}
