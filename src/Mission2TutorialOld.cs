/*
 * Runs a two-stage tutorial. On a non-Book level load it removes the Music object, spawns the
 * player and two floating water targets registered with PlaneManager as specials, and plays the
 * intro. Update advances tutorialSection from 0 to 3. Clearing the water targets shows a blinking
 * bomb-view button, entering bomb mode spawns two tow targets to bomb, and clearing those sends
 * MissionComplete.
 */
using UnityEngine;

public class Mission2TutorialOld : MonoBehaviour {

	void OnLevelWasLoaded(){
		// Runs before the Book check, so the Music object is removed on every level load.
		Destroy(GameObject.Find("Music"));
		if(Application.loadedLevelName=="Book"){
			Destroy (this);
		}else{
			tutorialSection=0;
			planeManager=GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
			SpawnPlayer();
			// The button is switched on just long enough to set its weapon mode, then hidden until
			// stage 0 is cleared.
			cameraBombButton=GameObject.Find("BombGUI").transform.GetChild(0).gameObject;
			cameraBombText=cameraBombButton.transform.GetChild(0).gameObject;
			cameraBombButton.SetActive(true);
			cameraBombButton.GetComponent<BombViewToggle>().orginalPlayerWepondMode=0;
			cameraBombButton.SetActive(false);
			
			for(int i=0; i<2; i++){
				// Uses the spawn points TargetSpawn0 and TargetSpawn1 with their rotations; both
				// must exist in the scene.
				GameObject tempGO= Instantiate(Resources.Load("3DGame/WaterTarget"), GameObject.Find("Mission"+missionNum+"TargetSpawn"+i).transform.position, GameObject.Find("Mission"+missionNum+"TargetSpawn"+i).transform.rotation) as GameObject;
				tempGO.tag="planeBuildingEnemy";
				GameObject tempFoam = Instantiate(Resources.Load("3DGame/FoamWaterParticleSystem"),tempGO.transform.Find("FoamParticleLocator").transform.position,Quaternion.identity) as GameObject;
				// Parented so the foam moves with its target and is destroyed along with it.
				tempFoam.transform.parent=tempGO.transform;
				tempFoam.GetComponent<ParticleSystem>().startSize=200;
				tempFoam.GetComponent<ParticleSystem>().emissionRate=5;
				GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(tempGO);
			}
			
			GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
			
			GameObject.Find("Mission"+missionNum+"_Intro").SendMessage("Play");
		}
	}
	
	private PlaneManager planeManager;
	private GameObject player;
	public int tutorialSection;
	public GameObject cameraBombButton;
	public GameObject cameraBombText;
	public bool flashBombButton;
	public float flashButtonTimer;
	
	private Vector3[] CPUSpawnPositions=new Vector3[6];
	
	private bool pause=true;
	private string missionNum="2";
	
	public void SpawnPlayer (){
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Shoot the water targets!");
		player = Instantiate(Resources.Load("3DGame/plane"), GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.position, GameObject.Find("Mission"+missionNum+"PlayerSpawn").transform.rotation) as GameObject;
		player.tag="planePlayer";
		player.name="Player";
		player.GetComponent<PlaneMovement>().shootMode=1;
	}
	
	private void BombingTutorial(){
		for(int i=0; i<2; i++){
			// Reuses the same two spawn points, but with no rotation.
			GameObject tempGO= Instantiate(Resources.Load("3DGame/TowTargetBomb"), GameObject.Find("Mission"+missionNum+"TargetSpawn"+i).transform.position, Quaternion.identity) as GameObject;
			tempGO.tag="planeBuildingEnemy";
			GameObject.Find("PlaneManager").GetComponent<PlaneManager>().AddNewSpecial(tempGO);
		}
		Destroy (GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().mainShootCrossHair.gameObject);
		GameObject.Find("MissionText").SendMessage("SentMissionText", "Bomb the targets");
		GameObject.Find("PlaneManager").SendMessage("PopulateListOfPlanes");
	}
	
	void Update () {
		if(!pause){
			// Each time more than one second has built up, the button switches between fully
			// transparent and fully opaque, so it blinks about once a second. The label follows
			// the button.
			if(flashBombButton){
				if(flashButtonTimer>1.0f){
					if(cameraBombButton.GetComponent<UnityEngine.UI.Image>().color.a==0){
						cameraBombButton.GetComponent<UnityEngine.UI.Image>().color=new Color(1.0f,1.0f,1.0f,1.0f);
						cameraBombText.SetActive(true);
					}else{
						cameraBombButton.GetComponent<UnityEngine.UI.Image>().color=new Color(1.0f,1.0f,1.0f,0.0f);
						cameraBombText.SetActive(false);
					}
					flashButtonTimer=0;
				}else{
					flashButtonTimer+=Time.deltaTime;
				}
			}
			// The stage blocks are checked in order within one frame, so a stage whose condition
			// already holds can pass in the same frame as the one before it. Stage 3 has no block,
			// which ends the tutorial.
			if(tutorialSection==0 && !planeManager.AreThereAnyPlanesLeft(false) && player!=null){
				cameraBombButton.SetActive(true);
				flashBombButton=true;
				GameObject.Find("MissionText").SendMessage("SentMissionText", "Press the Bomb View Button");
				tutorialSection=1;
			}
			if(tutorialSection==1 && GameObject.Find("BombViewButton").GetComponent<BombViewToggle>().isInBombMode && player!=null){
				flashBombButton=false;
				// Keeps the current colour but forces full alpha, so the button is not left
				// invisible if flashing stopped in the middle of a blink.
				cameraBombButton.GetComponent<UnityEngine.UI.Image>().color=new Color(cameraBombButton.GetComponent<UnityEngine.UI.Image>().color.r,cameraBombButton.GetComponent<UnityEngine.UI.Image>().color.g,cameraBombButton.GetComponent<UnityEngine.UI.Image>().color.b,1.0f);
				cameraBombText.SetActive(true);
				BombingTutorial();
				tutorialSection=2;
			}
			if(tutorialSection==2 && !planeManager.AreThereAnyPlanesLeft(false) && player!=null){
				tutorialSection=3;
				GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
			}
		}
	}
	
	/// <summary>
	/// Clears or sets pause; Update does nothing while pause is true, and pause starts true.
	/// </summary>
	private void isPaused(bool paused){
		pause=paused;
	}	
}
