/*
 * Runs a mission to bring down an airship. On any level load except "Book", it spawns six CPU
 * planes and the player at fixed positions, then spawns the Zepplin with two turrets attached at
 * its TurretPos1 and TurretPos2 children. Winning depends only on the Zepplin: Update sends
 * MissionComplete once it is destroyed while the player exists. The CPU planes do not count toward
 * the win. As in the other missions, nothing happens until an isPaused(false) message clears the
 * starting pause.
 */
using UnityEngine;

public class MissionZepplin : MonoBehaviour 
{
private GameObject Zepplin; 
private GameObject player;
private PlaneManager planeManager;
private Vector3[] CPUSpawnPositions = new Vector3[6]; // CPU Positions
private bool pause = true;

 private void GetAISpawnLocations()
      {
		CPUSpawnPositions[0] = new Vector3 (-60, 400, -1500); 		
        CPUSpawnPositions[1] = new Vector3 (60, 400, -1500); 		
        CPUSpawnPositions[2] = new Vector3 (-300, 250, -1800);  
        CPUSpawnPositions[3] = new Vector3 (280, 400, -1500);
        CPUSpawnPositions[4] = new Vector3 (-700, 150, -1600);
        CPUSpawnPositions[5] = new Vector3 (0, 400, -1500);                         
    }


    void OnLevelWasLoaded () 
    {
        // Called before the "Book" check, so the table is filled even when the component is about
        // to be removed.
        GetAISpawnLocations();
        if(Application.loadedLevelName == "Book")
        {
            // Destroy myself
            Destroy(this);
        }
        else
        {
            planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

            // Send Text
            GameObject.Find("MissionText").SendMessage("SentMissionText", "Take Down the Zepplin!");

            // Six planes with identity rotation and difficulty 0, one for each table entry.
            for (int i = 0; i < 6; i++)
            {
                GameObject CPUPlane = Instantiate(Resources.Load("3DGame/plane"), CPUSpawnPositions[i], Quaternion.identity) as GameObject;
                CPUPlane.tag = "planeAI";    
                CPUPlane.GetComponent<PlaneMovement>().AIDifficulty = 0;       
            }   
            player = Instantiate(Resources.Load("3DGame/plane"), new Vector3(0, 400, -1600), Quaternion.identity) as GameObject;                       
            player.tag = "planePlayer";
            player.name = "Player";
            // shootMode 1 is set for the player only, not for the CPU planes.
            player.GetComponent<PlaneMovement>().shootMode = 1;

            // Self Must Be After Player
            Zepplin = Instantiate(Resources.Load("3DGame/Zepplin"), new Vector3(-430, 380, -1585), Quaternion.identity) as GameObject;
            // With health 200, the Zepplin reference turning null in Unity's sense is the win
            // condition checked in Update.
            Zepplin.GetComponent<EnemyBuilding>().health = 200;

            // Turrets
            GameObject Turret1 = Instantiate(Resources.Load("3DGame/Turret"), Zepplin.transform.Find("TurretPos1").position, Quaternion.identity) as GameObject;
            // The flag is set on the prefab's inner "Turret" child. Parenting the turret to the
            // Zepplin makes it travel with the ship and be destroyed along with it.
            Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
            Turret1.transform.parent = Zepplin.transform;
            GameObject Turret2 = Instantiate(Resources.Load("3DGame/Turret"), Zepplin.transform.Find("TurretPos2").position, Quaternion.identity) as GameObject;
            Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
            Turret2.transform.parent = Zepplin.transform;
	        // Sent after the CPU planes, the player, the Zepplin and both turrets exist.
	        GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");    
                 
        }   
        
    }

    void Update () 
    {       
        // Sent again on every unpaused frame while true, and surviving CPU planes do not block it.
        if(!pause && Zepplin == null && player != null)
        {
            GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
        }
    }


    void isPaused(bool paused)
    {
        pause = paused;
    }           
}
