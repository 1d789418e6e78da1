/*
 * Runs a night mission against a zeppelin in two phases. OnLevelWasLoaded spawns the player, an
 * invincible zeppelin carrying three child turrets, and two dummy zeppelins, then has the plane
 * manager populate its list. Update drops the invincibility and restores health once the manager's
 * enemy list is down to one entry. It completes the mission when no special planes are left and
 * the player still exists.
 */
using UnityEngine;

public class Mission4Zepplin : MonoBehaviour
{
	GameObject Zepplin;
	GameObject player;
	PlaneManager planeManager;
	
	private Vector3[] CPUSpawnPositions = new Vector3[6];
	
	private GameObject planeObject;

	private bool pause = true;
    private string missionNum = "4";

    void OnLevelWasLoaded()
    {
        //This means that we returned back to the Book. Kill Script
        if(Application.loadedLevelName == "Book")
        {
            Destroy(this);
            return;
        }

		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

		// Must be loaded before SpawnPlayer, which instantiates from it.
		planeObject = Resources.Load("3DGame/plane") as GameObject;
		
        SpawnPlayer();
		
		Zepplin = Instantiate(Resources.Load("3DGame/Zepplin"), GameObject.Find("Mission" + missionNum + "ZepplinSpawn").transform.position, GameObject.Find("Mission"+ missionNum + "ZepplinSpawn").transform.rotation) as GameObject;
		// The 5 set here is replaced by orgHealth when Update makes the zeppelin vulnerable.
		Zepplin.GetComponent<EnemyBuilding>().health = 5;
		Zepplin.GetComponent<EnemyBuilding>().isInvincible = true;
		Zepplin.GetComponent<EnemyBuilding>().Icon.SetActive(false);

		// Each turret is parented to the zeppelin so it moves with it. Turrets 1 and 2 are scaled
		// 3x and limited to -10 to 30 on X. They also hide their MaximFlak and Gun children and
		// get a larger collider and 15 health. Turret 3 keeps the prefab defaults except for 5
		// health and level 0.
		GameObject Turret1 = Instantiate(Resources.Load("3DGame/Turret"), Zepplin.transform.Find("TurretPos1").position, Quaternion.identity) as GameObject;
		Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
		Turret1.transform.parent = Zepplin.transform;
		Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -10;
		Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30;
		Turret1.transform.localScale = new Vector3(3, 3, 3);
		Turret1.transform.Find("MaximFlak").gameObject.SetActive(false);
		Turret1.transform.Find("Turret/Gun").gameObject.SetActive(false);
		Turret1.GetComponent<BoxCollider>().size = new Vector3 (2.2f, 2.4f, 9);
		Turret1.GetComponent<EnemyBuilding>().health = 15;
		Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 0;

		GameObject Turret2 = Instantiate(Resources.Load("3DGame/Turret"), Zepplin.transform.Find("TurretPos2").position, Quaternion.identity) as GameObject;
		Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
		Turret2.transform.parent = Zepplin.transform;
		Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMinX = -10;
		Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().clampTurretMaxX = 30;
		Turret2.transform.localScale = new Vector3(3, 3, 3);
		Turret2.transform.Find("MaximFlak").gameObject.SetActive(false);
		Turret2.transform.Find("Turret/Gun").gameObject.SetActive(false);
		Turret2.GetComponent<BoxCollider>().size = new Vector3 (2.2f, 2.4f, 9);
		Turret2.GetComponent<EnemyBuilding>().health = 15;
		Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 0;

		GameObject Turret3 = Instantiate(Resources.Load("3DGame/Turret"), Zepplin.transform.Find("TurretPos3").position, Quaternion.identity) as GameObject;
		Turret3.transform.Find("Turret").gameObject.GetComponent<Turret>().keepBaseGun = true;
		Turret3.GetComponent<EnemyBuilding>().health = 5;
		Turret3.transform.parent = Zepplin.transform;
		Turret3.transform.Find("Turret").gameObject.GetComponent<Turret>().levelOfTurret = 0;


		Material ZepplinMaterial = Resources.Load("3DGame/Materials/ZeppFar_Material") as Material;

		for (int i = 0; i < 2; i++)
		{
			GameObject ZepplinDummy = Instantiate(Resources.Load("3DGame/Zepplin"), GameObject.Find("Mission" + missionNum + "ZepplinDummySpawn" + i).transform.position, GameObject.Find("Mission"+ missionNum + "ZepplinDummySpawn" + i).transform.rotation) as GameObject;
			// Dummies get 200 health, no icon and the ZeppFar material on all three LODs. Clearing
			// the tag keeps them out of any lookup by the prefab's tag.
			ZepplinDummy.GetComponent<EnemyBuilding>().health = 200;
			ZepplinDummy.GetComponent<EnemyBuilding>().Icon.SetActive(false);
			
			ZepplinDummy.transform.Find("zeppelin_sc_burn/zeppelin_lod00").gameObject.GetComponent<Renderer>().material = ZepplinMaterial;
			ZepplinDummy.transform.Find("zeppelin_sc_burn/zeppelin_lod01").gameObject.GetComponent<Renderer>().material = ZepplinMaterial;
			ZepplinDummy.transform.Find("zeppelin_sc_burn/zeppelin_lod02").gameObject.GetComponent<Renderer>().material = ZepplinMaterial;
			
			ZepplinDummy.tag = "Untagged";
		}
		
		// Sent after all the spawning, so anything it collects from the scene already exists.
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
		RenderSettings.skybox = (Material)Resources.Load("Skybox/NightSkybox");
		GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
        
    }

    public void SpawnPlayer()
    {
        GameObject.Find("MissionText").SendMessage("SentMissionText", "Take Down the Zeppelin’s Guns");
		player = Instantiate(planeObject, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.position, GameObject.Find("Mission" + missionNum + "PlayerSpawn").transform.rotation);
        player.tag = "planePlayer";
        player.name = "Player";
        player.GetComponent<PlaneMovement>().shootMode = 1;
    }


    /// <summary>
    /// Both checks run on every unpaused frame. The phase switch fires only once, because it clears
    /// isInvincible, which its own condition requires.
    /// </summary>
    void Update()
    {
		if (!pause)
		{
			// Example: when EnemyPlanes holds exactly one entry, the zeppelin becomes hittable,
			// its health resets and its icon shows again.
			if (planeManager.EnemyPlanes.Count == 1 && Zepplin.GetComponent<EnemyBuilding>().isInvincible == true)
			{
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Shoot the Zeppelin’s Gas Pockets");
				Zepplin.GetComponent<EnemyBuilding>().isInvincible = false;
				Zepplin.GetComponent<EnemyBuilding>().health = Zepplin.GetComponent<EnemyBuilding>().orgHealth;
				Zepplin.GetComponent<EnemyBuilding>().Icon.SetActive(true);
			}
			
			// Ends the mission once no special planes are left and the player still exists.
			if(!planeManager.AreThereAnySpeicalPlanesLeft() && player != null)
			{						
				//End Mission
				GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
			}
			
			// Editor-only Y shortcut; in this mission it works only while unpaused.
			if (Application.isEditor && Input.GetKeyDown(KeyCode.Y))
	        {
	            GameObject.Find ("GamePlayManager").SendMessage ("MissionComplete");
	        }
		}
    }
	
	/// <summary>
	/// The only setter for pause, which starts true, so Update waits for the first isPaused(false).
	/// </summary>
	void isPaused(bool paused)
	{
		pause = paused;
	}
}
