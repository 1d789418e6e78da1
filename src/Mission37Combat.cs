/*
 * Runs a ground-attack mission in stages, followed by an air fight, driven by the missionSection
 * counter. OnLevelWasLoaded creates the player and the first ground targets. Update then moves
 * missionSection from 0 up to 3 when the plane manager's special count falls below a threshold or
 * the player reaches the next bubble marker. Each stage spawns enemies at scene markers looked up
 * by name and registers them with the PlaneManager. It also moves the single follow bubble to
 * BubblePos plus the section number. Nothing advances until isPaused(false) clears the pause flag.
 */
using UnityEngine;

public class Mission37Combat : MonoBehaviour
{
	private PlaneManager planeManager;
	private GameObject player;
	private int indexOfSpawningPlanes = 0;
    private Vector3[] CPUSpawnPositions = new Vector3[6];
	private int spawnNextBatch = 5;

    //used to debug if the player moves to a new section of the mission
    public int missionSection = 0;

	/// <summary>
	/// Starts true, so Update does nothing until isPaused delivers false.
	/// </summary>
	private bool pause = true;
    private string missionNum = "37";

    void GetAISpawnLocations()
	{
		CPUSpawnPositions[0] = new Vector3(-60, 400, -1500);
		CPUSpawnPositions[1] = new Vector3(60, 400, -1500);
		CPUSpawnPositions[2] = new Vector3(-300, 250, -1800);
		CPUSpawnPositions[3] = new Vector3(280, 400, -1500);
		CPUSpawnPositions[4] = new Vector3(-700, 150, -1600);
		CPUSpawnPositions[5] = new Vector3(0, 400, -1500);
	}

    /// <summary>
    /// Runs after every scene load. Returning to the Book scene removes this component so its
    /// Update stops. Any other scene resets the mission to section 0 and rebuilds it.
    /// </summary>
    void OnLevelWasLoaded()
    {
        //This means that we returned back to the Book. Kill Script
        if(Application.loadedLevelName == "Book")
        {
            Destroy(this);
            return;
        }

		//Start the list at 0
		indexOfSpawningPlanes = 0;
		spawnNextBatch = 5;

		// Cached here and used by Update and all spawn methods; Update only reaches it once pause
		// is cleared.
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

		GetAISpawnLocations ();
        missionSection = 0;

		// The player must exist before SpawnSection0, because each turret there copies the player
		// reference as its target.
		SpawnPlayer();
		SpawnSection0();
        // Clearing first leaves BubblePos0 as the only follow target.
        planeManager.FollowPlanes.Clear();

		//Add in the first bubble
		planeManager.AddNewFollow(GameObject.Find("BubblePos"+missionSection));
		
		//Do intro
		GameObject.Find ("Mission" + missionNum + "_Intro").SendMessage ("Play");
		
        RenderSettings.skybox = (Material)Resources.Load("Skybox/WesternSkybox");

		//Populate the list of enemies, shooting turrets can now activate
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}

    /// <summary>
    /// Spawns the section 0 ground targets at markers Mission37Turret0-2, Mission37FlackGun0-6 and
    /// Mission37Tank0-14. A missing marker makes GameObject.Find return null and the transform
    /// access throws. Unlike the later sections, nothing here is added as special.
    /// </summary>
    public void SpawnSection0()
    {
        for (int i = 0; i < 3; i++)
        {
            // Each turret gets turn speed 0.025, keeps its base gun and aims at the current
            // player. The planeBuildingEnemy tag is what RemoveAllEnemyBuildings searches for
            // later.
            GameObject turret = Instantiate(Resources.Load("3DGame/turret"), GameObject.Find("Mission" + missionNum + "Turret" + i).transform.position, GameObject.Find("Mission" + missionNum + "Turret" + i).transform.rotation) as GameObject;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = .025f;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
            turret.tag = "planeBuildingEnemy";
        }


        for (int i = 0; i < 7; i++)
        {
            GameObject Flack = Instantiate(Resources.Load("3DGame/FlackGun"), GameObject.Find("Mission" + missionNum + "FlackGun" + i).transform.position, GameObject.Find("Mission" + missionNum + "FlackGun" + i).transform.rotation) as GameObject;
            Flack.tag = "planeBuildingEnemy";
        }


        for (int i = 0; i < 15; i++)
        {
            // Tanks get no tag in this code, so RemoveAllEnemyBuildings only finds them if the
            // prefab itself carries planeBuildingEnemy.
            GameObject tank = Instantiate(Resources.Load("3DGame/Models/GroundEnemies/EnemyBuildingTank"), GameObject.Find("Mission" + missionNum + "Tank" + i).transform.position, GameObject.Find("Mission" + missionNum + "Tank" + i).transform.rotation) as GameObject;
        }
    }

	/// <summary>
	/// Registers twelve specials with the manager: one turret (marker 3), one flak gun (marker 8)
	/// and ten tank prefabs placed at the Truck0-9 markers. It then switches on every direct child
	/// of Mission37Wave1Buildings.
	/// </summary>
	public void SpawnSection1()
	{
        for (int i = 3; i < 4; i++)
        {
            GameObject turret = Instantiate(Resources.Load("3DGame/turret"), GameObject.Find("Mission" + missionNum + "Turret" + i).transform.position, GameObject.Find("Mission" + missionNum + "Turret" + i).transform.rotation) as GameObject;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().turretTurnSpeed = .025f;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
            turret.transform.Find("Turret").gameObject.GetComponent<Turret>().targetObject = player;
            turret.tag = "planeBuildingEnemy";
			planeManager.GetComponent<PlaneManager>().AddNewSpecial(turret);
        }

        for (int i = 8; i < 9; i++)
        {
            GameObject Flack = Instantiate(Resources.Load("3DGame/FlackGun"), GameObject.Find("Mission" + missionNum + "FlackGun" + i).transform.position, GameObject.Find("Mission" + missionNum + "FlackGun" + i).transform.rotation) as GameObject;
            Flack.tag = "planeBuildingEnemy";
			planeManager.GetComponent<PlaneManager>().AddNewSpecial(Flack);
        }
		
		//Spawn the TruckFormation
		for (int i = 0; i < 10; i++)
		{
			GameObject tank = Instantiate(Resources.Load("3DGame/Models/GroundEnemies/EnemyBuildingTank"), GameObject.Find("Mission" + missionNum + "Truck" + i).transform.position, GameObject.Find("Mission" + missionNum + "Truck" + i).transform.rotation) as GameObject;
			planeManager.GetComponent<PlaneManager>().AddNewSpecial(tank);
		}

		//Have all of the buildings go in for wave 2
		foreach(Transform b in GameObject.Find("Mission" + missionNum + "Wave1Buildings").transform)
		{
			b.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Spawns five AI planes at Mission37AISpawn0-4. Each takes its plane type from the marker's
	/// SpawnTypeOfPlane component, keeps the marker as its spawn point and uses AIDifficulty 2.
	/// Each is registered as special before dontStartPaused is set.
	/// </summary>
	public void SpawnSection2()
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject airEnemy = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.position, GameObject.Find("Mission" + missionNum + "AISpawn" + i).transform.rotation) as GameObject;
			airEnemy.GetComponent<PlaneMovement>().planeTypeName = GameObject.Find("Mission" + missionNum + "AISpawn" + i).GetComponent<SpawnTypeOfPlane>().planeName;
			airEnemy.GetComponent<PlaneMovement>().spawnPointObjectAI = GameObject.Find("Mission" + missionNum + "AISpawn" + i).gameObject;
			airEnemy.tag = "planeAI";
			airEnemy.GetComponent<PlaneMovement>().AIDifficulty = 2;
			planeManager.GetComponent<PlaneManager>().AddNewSpecial(airEnemy);
            airEnemy.GetComponent<PlaneMovement>().dontStartPaused = true;
		}
	}

    /// <summary>
    /// Posts the first objective text and creates the player at Mission37PlayerSpawn, named Player,
    /// with shootMode 1.
    /// </summary>
    public void SpawnPlayer()
    {
            GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Ground Enemy!");

            player = (GameObject)Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation);
            player.tag = "planePlayer";
            player.name = "Player";
            player.GetComponent<PlaneMovement>().shootMode = 1;
    }

	/// <summary>
	/// Takes every active planeBuildingEnemy object out of the manager's list and then untags it,
	/// so a later call will not find the same objects again.
	/// </summary>
	void RemoveAllEnemyBuildings()
	{
		GameObject[] tanks = GameObject.FindGameObjectsWithTag("planeBuildingEnemy");
		
		for (int i = 0; i < tanks.Length; i++)
		{
			if (tanks[i].gameObject.activeInHierarchy)
			{
				planeManager.RemoveFromList(tanks[i], true);
				tanks[i].tag = "Untagged";
			}
			
		}
	}

    /// <summary>
    /// The else-if chain runs at most one branch per frame, and each branch requires a specific
    /// missionSection, so sections advance strictly 0, 1, 2, 3. Example: in section 0 the step
    /// fires once HowManySpecialPlanesAreLeft returns 14 or less; in section 1 it needs 11 or less.
    /// </summary>
    void Update()
    {
		if (!pause) 
		{
			if(planeManager.HowManySpecialPlanesAreLeft() < 15 && player != null && missionSection == 0)
			{
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Destroy the Train Station!");
					RemoveAllEnemyBuildings ();
					SpawnSection1();
					missionSection = 1;
					planeManager.FollowPlanes.Clear();
					planeManager.AddNewFollow(GameObject.Find("BubblePos"+missionSection));
			}
			else if (planeManager.HowManySpecialPlanesAreLeft() < 12 && player != null && missionSection == 1)
			{
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Fly To the aerobrome");
					RemoveAllEnemyBuildings ();
					missionSection = 2;
					planeManager.FollowPlanes.Clear();
					planeManager.AddNewFollow(GameObject.Find("BubblePos"+missionSection));
			}
			else if(player != null && missionSection == 2 && Vector3.Distance(player.transform.position, GameObject.Find("BubblePos"+missionSection).transform.position) < 1000)
			{
					GameObject.Find("MissionText").SendMessage("SentMissionText", "Kill the Enemy Ace");
					SpawnSection2();
					missionSection = 3;
			}	
			else if(!planeManager.AreThereAnyPlanesLeft(false) && player != null && missionSection == 3)
			{						
					GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
				
		}
    }
	
	/// <summary>
	/// The only setter for pause; its single bool argument fits a call by name through SendMessage.
	/// </summary>
	void isPaused(bool paused)
	{
		pause = paused;
	}
}
