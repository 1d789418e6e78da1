/*
 * Sets up and judges an escort mission. On any level load except "Book", it spawns the player, an
 * allied ship and five AI planes, then rebuilds the plane manager's list. The player, ship and
 * planes are placed at scene objects named "Mission" + missionNum + a suffix, so missionNum must
 * match the scene's naming. The three enemy planes are aimed at the ship, and the two helper
 * planes get no target. Update stays idle while pause is true, and pause starts true. After that
 * it reports completion when AreThereAnyPlanesLeft(false) is false and the player exists, and it
 * reports failure once if the ship is gone.
 */
using UnityEngine;

public class Mission10AllyUBoat : MonoBehaviour 
{
private PlaneManager planeManager;
private GameObject player;
private GameObject ship;
/// <summary>
/// Set after the failure messages go out so Update stops all checks. Reset on each level load, so a
/// fresh load of the mission can fail again.
/// </summary>
private bool sentFailMessage;
private Vector3[] shipSpawnPositions = new Vector3[2];
private Vector3[] CPUSpawnPositions = new Vector3[3]; // CPU Positions
private Vector3[] allySpawnPositions = new Vector3[2]; 
private bool pause = true;
/// <summary>
/// Joined into every scene lookup below, e.g. "Mission10UBoatSpawn", "Mission10AISpawn2" or
/// "Mission10AllySpawn1".
/// </summary>
private string missionNum = "10";
	// Use this for initialization
	void Start () 
    {
        
	}
	
	private void GetAISpawnLocations()
      {
		CPUSpawnPositions[0] = new Vector3 (-4020, 40, -563);
        CPUSpawnPositions[1] = new Vector3 (-4020, 35, -543);              
        CPUSpawnPositions[2] = new Vector3 (-4080, 25, -533);   
             
        // Ally Positions                
      	allySpawnPositions[0] = new Vector3 (-4460, 35, -380);
        allySpawnPositions[1] = new Vector3 (-4660, 40, -400);

        // Ship Positions
        shipSpawnPositions[0] = new Vector3 (-4320, -8.9f, -543);               
    }


    void OnLevelWasLoaded () 
    {
        // On the "Book" scene only this component is removed, and the GameObject carrying it
        // stays.
        if(Application.loadedLevelName == "Book")
        {
            // Destroy myself
            Destroy(this);
        }
        else
        {
            planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

            GetAISpawnLocations();

            sentFailMessage = false;
            SpawnPlayer();
            ship = Instantiate(Resources.Load("3DGame/Ship"), GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.position, GameObject.Find("Mission" + missionNum + "UBoatSpawn").transform.rotation) as GameObject;
            ship.tag = "planeBuildingAlly";
            // The ship is the object to protect. Once it is destroyed, Unity's overloaded null
            // check makes ship compare equal to null, and Update fails the mission.
            ship.GetComponent<EnemyBuilding>().health = 80;      
            ship.GetComponent<EnemyBuilding>().isEnemy = false;    
            GameObject foamParticles = Instantiate(Resources.Load("3DGame/FoamWaterParticleSystem"), ship.transform.Find("FoamParticles").position, Quaternion.identity) as GameObject;
            // Parenting makes the foam move with the ship and be destroyed along with it.
            foamParticles.transform.parent = ship.transform;                  
           
            // Bound 3 matches AISpawn0 to AISpawn2. If one of them is missing, GameObject.Find
            // returns null and the load throws.
            for (int i = 0; i < 3; i++)
            {
                GameObject CPUPlane = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
                CPUPlane.tag = "planeAI"; 
                CPUPlane.GetComponent<PlaneMovement>().AIDifficulty = 4; 
                CPUPlane.GetComponent<PlaneMovement>().groundDistanceLimitOrg = 20;
                // All three target fields point at the ship's transform, so each enemy plane
                // starts with the ship as its target.
                CPUPlane.GetComponent<PlaneMovement>().targetCurrent = ship.transform;
                CPUPlane.GetComponent<PlaneMovement>().targetPlane = ship.transform;   
                CPUPlane.GetComponent<PlaneMovement>().targetFrontOfPlane = ship.transform;     
                // This later assignment is the one that stays, so enemy planes end at difficulty 6
                // while the helpers below keep 4.
                CPUPlane.GetComponent<PlaneMovement>().AIDifficulty = 6;               
            }

            // The helpers spawn at AllySpawn0 and AllySpawn1 with the "planeHelpAI" tag and no
            // target set here.
            for (int i = 0; i < 2; i++)
            {    
                GameObject CPUPlane = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.position, GameObject.Find("Mission" + missionNum + "AllySpawn" + i).transform.rotation) as GameObject;
                CPUPlane.tag = "planeHelpAI"; 
                CPUPlane.GetComponent<PlaneMovement>().AIDifficulty = 4;     
                CPUPlane.GetComponent<PlaneMovement>().groundDistanceLimitOrg = 20;                        
            }

	        GameObject.Find("Sun").transform.eulerAngles = new Vector3(15, 452, -106);    
	        // Sent only after the player, the ship and all five AI planes exist.
	        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");    
	
        }
    }

    public void SpawnPlayer()
    {
        // Send Text
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Protect the Ally U Boat!");

        // Update needs this reference to stay non-null before it can report completion.
        player = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation) as GameObject;   
        player.tag = "planePlayer";
        player.name = "Player";   
    }
	
	// Update is called once per frame
    void Update () 
    {       
        if(!pause && sentFailMessage == false)
        {
            // Nothing latches this branch, so MissionComplete is sent again on every unpaused
            // frame the condition holds.
            if(planeManager.AreThereAnyPlanesLeft(false) == false && player != null)
            {
                GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
            }

            if(ship == null)
            {
                // The text carries two wordings separated by '|'.
                GameObject.Find("GamePlayManager").SendMessage("SetMissionFailMessage", "Ally U Boat Destroyed|Ally U Boat Détruit");
                GameObject.Find("GamePlayManager").SendMessage("MissionFailed", false);
                sentFailMessage = true;
            }
        }
    }


    /// <summary>
    /// Private, so it can only be reached by name, e.g. SendMessage("isPaused", false). Until such
    /// a call passes false, Update does nothing.
    /// </summary>
    void isPaused(bool paused)
    {
        pause = paused;
    }
}
