/*
 * Keeps the mission's planes sorted into ally, enemy, special and follow lists, plus ten wave
 * lists of planes held back until they are activated. PopulateListOfPlanes fills the ally and
 * enemy lists from scene tags and sets orgOfMission. AddPlaneToWave pulls a plane out of those
 * lists, and the ActivateWave methods switch it on and put it back by its tag. RemoveFromList
 * drops destroyed planes and counts ally losses, while the target queries pick from whatever the
 * lists hold at that moment. Start must run before AddPlaneToWave, because the wave slots are null
 * until Start fills them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlaneManager : MonoBehaviour {

	public GameObject player;

	public Vector3 orgOfMission;
	public List<GameObject> AllyPlanes= new List<GameObject>();
	public List<GameObject> EnemyPlanes= new List<GameObject>();
	public List<GameObject> SpecialPlanes= new List<GameObject>();
	public List<GameObject> FollowPlanes= new List<GameObject>();
	/// <summary>
	/// Ten slots, so wave numbers run from 0 to 9; any other number throws when a wave method
	/// indexes the array.
	/// </summary>
	public List<GameObject>[] ArrayOfWaveOfPlanes = new List<GameObject>[10];
	Text enemiesLeft;
	Text allyLeft;

	public GameObject LastEnemyPlaneKilled = null;

	public int orgAmountOfSpecialPlanes=0;

	private int numAlliesLost=0;
	private int startAllies=0;
	int enemiesAtStart=0;


	/// <summary>
	/// Taking the plane out of AllyPlanes and EnemyPlanes keeps it from being targeted or counted
	/// until its wave is activated. SpecialPlanes and FollowPlanes are left as they are.
	/// </summary>
	public void AddPlaneToWave(GameObject objectToAdd, int waveNumber){

		ArrayOfWaveOfPlanes [waveNumber].Add (objectToAdd);
		for (int i = 0; i < AllyPlanes.Count; i++) {
			if (AllyPlanes[i] == objectToAdd) {
				AllyPlanes.Remove(objectToAdd);
			}
		}

		for (int i = 0; i < EnemyPlanes.Count; i++) {
			if (EnemyPlanes[i] == objectToAdd) {
				EnemyPlanes.Remove(objectToAdd);
			}
		}

	}

	/// <summary>
	/// The holder points at the wave's own list and the wave list is not emptied, so activating the
	/// same wave again adds its planes to the lists again.
	/// </summary>
	public void ActivateWave(int waveNumber){


		List<GameObject>ActivateWaveListHolder= new List<GameObject> ();
		ActivateWaveListHolder= ArrayOfWaveOfPlanes [waveNumber];
		for (int i = 0; i < ActivateWaveListHolder.Count; i++) {



			ActivateWaveListHolder[i].SetActive(true);
			ActivateWaveListHolder[i].GetComponent<PlaneMovement>().pause=false;
			ActivateWaveListHolder[i].GetComponent<PlaneMovement>().HideAI(true);


			// Planes tagged planeAI go through AddNewEnemy, which also raises enemiesAtStart;
			// every other tag becomes an ally.
			if (ActivateWaveListHolder[i].tag =="planeAI") {
				AddNewEnemy(ActivateWaveListHolder[i]);
			}else{
				AddAlly(ActivateWaveListHolder[i]);
			}
		}

		// Forcing normalized time to 0 makes the banner animation restart from its beginning even
		// if it is still playing.
		GameObject.Find ("EnemyUI").GetComponent<Animator>().ForceStateNormalizedTime (0.0f);
		GameObject.Find ("EnemyUI").GetComponent<Animator>().Play ("NewWaveAnimation");
	}

	/// <summary>
	/// Only the wave's first plane is activated and returned, so an empty wave throws. The plane
	/// stays in the wave list, so repeated calls act on the same plane.
	/// </summary>
	public GameObject ActivateWaveSingleReturn(int waveNumber){
		
		
		List<GameObject>ActivateWaveListHolder= new List<GameObject> ();
		ActivateWaveListHolder= ArrayOfWaveOfPlanes [waveNumber];

		ActivateWaveListHolder[0].SetActive(true);
		ActivateWaveListHolder[0].GetComponent<PlaneMovement>().pause=false;
		ActivateWaveListHolder[0].GetComponent<PlaneMovement>().HideAI(true);
		
		
		if (ActivateWaveListHolder[0].tag =="planeAI") {
			AddNewEnemy(ActivateWaveListHolder[0]);
		}else{
			AddAlly(ActivateWaveListHolder[0]);
		}

		GameObject.Find ("EnemyUI").GetComponent<Animator>().ForceStateNormalizedTime (0.0f);
		GameObject.Find ("EnemyUI").GetComponent<Animator>().Play ("NewWaveAnimation");
		return ActivateWaveListHolder [0];
	}

	/// <summary>
	/// A planeAI plane is added as both enemy and special, which raises enemiesAtStart twice.
	/// Planes with other tags are switched on but join no list, and no banner animation plays.
	/// </summary>
	public void ActivateWaveSepcial(int waveNumber){
		
		
		List<GameObject>ActivateWaveListHolder= new List<GameObject> ();
		ActivateWaveListHolder= ArrayOfWaveOfPlanes [waveNumber];
		for (int i = 0; i < ActivateWaveListHolder.Count; i++) {
			ActivateWaveListHolder[i].SetActive(true);
			ActivateWaveListHolder[i].GetComponent<PlaneMovement>().pause=false;
			ActivateWaveListHolder[i].GetComponent<PlaneMovement>().HideAI(true);
			
			
			if (ActivateWaveListHolder[i].tag =="planeAI") {
				AddNewEnemy(ActivateWaveListHolder[i]);
				AddNewSpecial(ActivateWaveListHolder[i]);
			}
		}



	}
	void Start () {

		if (GameObject.Find ("EnemyUI") != null) {
			// The count texts are the first child of EnemyUI and AllyUI. Only EnemyUI is checked
			// for existence.
			enemiesLeft = GameObject.Find ("EnemyUI").transform.GetChild (0).gameObject.GetComponent<Text> ();
			allyLeft = GameObject.Find ("AllyUI").transform.GetChild (0).gameObject.GetComponent<Text> ();
		}

		CleanOutAnyNullObjects (AllyPlanes);
		CleanOutAnyNullObjects (EnemyPlanes);
		CleanOutAnyNullObjects (SpecialPlanes);
		CleanOutAnyNullObjects (FollowPlanes);

		for (int i = 0; i < ArrayOfWaveOfPlanes.Length; i++) {
			ArrayOfWaveOfPlanes[i]= new List<GameObject>();
		}





	}

	void Update () {
		if (enemiesLeft != null && allyLeft != null) {
			
			// The enemy counter shows the special planes that remain, not EnemyPlanes.
			enemiesLeft.text = SpecialPlanes.Count.ToString ();

			if (AllyPlanes.Count > 0) {
				// The player is counted in AllyPlanes, so one is subtracted to show only the
				// helpers.
				allyLeft.text = (AllyPlanes.Count-1).ToString();
			} else {
				allyLeft.text = "0";
			}
			
		}

		if (FollowPlanes.Count > 0) {
			MoveOrgOfMission ();
		}
	}

	void CleanOutAnyNullObjects(List<GameObject>currentListToClean){
		for (int i = 0; i < currentListToClean.Count; i++) {
			if( currentListToClean[i] == null){
				// Stepping i back rechecks the element that shifted into slot i. For [a, null,
				// null, b], both nulls at index 1 are removed in turn.
				currentListToClean.RemoveAt(i);
				i--;
			}
		}
	}

	public bool DidNotLoseAllies(){
		// This is true only if helpers existed at population time and RemoveFromList was never
		// called with isEnemy false, and that includes a call for the player.
		if (numAlliesLost == 0 && startAllies > 0) {
			return true;
		} else {
			return false;
		}
	}

	void MoveOrgOfMission(){
		// The == null check catches planes that were destroyed but are still listed. FollowPlanes
		// must not be empty.
		if (FollowPlanes [0] != null) {
			orgOfMission = FollowPlanes [0].transform.position;
		}
	}

	public GameObject MoveCloseToFollowObject(){
		if (FollowPlanes [0] != null) {
			return FollowPlanes[0];
		}
		return null;
	}

	public void PopulateListOfPlanes(){

		//Create list of player and hepler planes
		player = GameObject.FindGameObjectWithTag ("planePlayer");
		// The player goes in first, so startAllies and the UI counter subtract one for it.
		AllyPlanes.Add (GameObject.FindGameObjectWithTag ("planePlayer"));
		AllyPlanes.AddRange (new List<GameObject>(GameObject.FindGameObjectsWithTag ("planeHelpAI")));
		AllyPlanes.AddRange (new List<GameObject>(GameObject.FindGameObjectsWithTag ("planeBuildingAlly")));
		startAllies= AllyPlanes.Count-1;

		//list of enemy planes
		EnemyPlanes.AddRange (new List<GameObject>(GameObject.FindGameObjectsWithTag ("planeAI")));
		EnemyPlanes.AddRange (new List<GameObject>(GameObject.FindGameObjectsWithTag ("planeBuildingEnemy")));

		//Check to see if there is an orgOfMission and assigned it, else set it to the player
		int curMission = GameObject.Find ("AppManager").GetComponent<GameManager>().GetMission ();
		// The centre object is looked up by name, for example Mission3Center when GetMission
		// returns 3; otherwise the object named Player is used.
		if( GameObject.Find("Mission" + curMission + "Center" ) != null){
			orgOfMission = GameObject.Find("Mission" + curMission + "Center" ).transform.position;
		} else  {
			orgOfMission = GameObject.Find ("Player").transform.position;
		}

		//if specailPlanes is empty then set it to all enemies
		if (SpecialPlanes.Count == 0) {
			// The copy lets later removals from SpecialPlanes leave EnemyPlanes untouched.
			SpecialPlanes=new List<GameObject>(EnemyPlanes);
		}



		orgAmountOfSpecialPlanes = SpecialPlanes.Count;
		// When specials defaulted to all enemies, each enemy is counted twice: three enemies give
		// 3 + 3 = 6.
		enemiesAtStart = enemiesAtStart + EnemyPlanes.Count + SpecialPlanes.Count;

	}

	public void SetLastEnemyPlaneKilled( GameObject LastEnemyPlaneKilledTemp){
		LastEnemyPlaneKilled = LastEnemyPlaneKilledTemp;
	}

	public void RemoveFromList(GameObject plane, bool isEnemy){

		if (isEnemy == false) {
			AllyPlanes.Remove (plane);
			numAlliesLost++;
		} else {
			EnemyPlanes.Remove (plane);
			// Any enemy removal clears LastEnemyPlaneKilled, whichever plane it held.
			LastEnemyPlaneKilled=null;
		}

		if (SpecialPlanes.Contains (plane)) {
			SpecialPlanes.Remove(plane);
		}

		if (FollowPlanes.Contains (plane)) {
			FollowPlanes.Remove(plane);
		}

	}

	public int GetNumAlliesLost(){
		return numAlliesLost;
	}

	public int HowManySpecialPlanesAreLeft(){
		return SpecialPlanes.Count;
	}

	public GameObject GetNewPlayer(){
		return player;
	}

	public GameObject GetNewTarget( bool enemyTargetNeeded){
		if (enemyTargetNeeded == false) {
			// The manager's own gameObject is returned as a no-target value when the chosen list
			// is empty.
			if(AllyPlanes.Count == 0){return gameObject;}
			bool spawnPlayer=false;
			//use random.number to generate a 50% chance to spwan player if player is alive.
			if(Random.value >.5f){spawnPlayer = true;}
			
			// The player is returned half the time, but only while it is still listed; otherwise a
			// uniform pick is made, and the integer Random.Range excludes its upper bound.
			if(spawnPlayer && isThisPlaneStillAlive (false,player)){
				return GetNewPlayer();
			}
			return AllyPlanes [Random.Range (0,AllyPlanes.Count)];
		}else{
			if(EnemyPlanes.Count == 0){return gameObject;}
			return EnemyPlanes[Random.Range(0,EnemyPlanes.Count)];
		}
	}

	public GameObject GetNewSpecial(){
		if (SpecialPlanes.Count == 0) {
			return gameObject;
		}
		return SpecialPlanes[Random.Range (0,SpecialPlanes.Count)];



}

		public GameObject GetNewFollow(){
		// An Untagged object at index 0 is never picked. For [untagged, a, b], Range(1, 3) yields
		// a or b; if it is the only entry, the manager itself is returned.
		if ((FollowPlanes.Count == 1 && FollowPlanes [0].tag == "Untagged") || FollowPlanes.Count == 0) {
			return gameObject;
				}
		int randomIndex = 0;
		if (FollowPlanes [0].tag == "Untagged") {
			randomIndex = 1;
		}
		return FollowPlanes [Random.Range (randomIndex, FollowPlanes.Count)];
		}

	/// <summary>
	/// Unlike AddEnemy, this raises the mission enemy total.
	/// </summary>
	public void AddNewEnemy(GameObject enemyToAdd){
		EnemyPlanes.Add (enemyToAdd);
		enemiesAtStart++;
	}

	public void AddNewSpecial(GameObject specialToAdd){
		SpecialPlanes.Add (specialToAdd);
		enemiesAtStart++;
	}

	public void AddNewFollow(GameObject followToAdd){
		FollowPlanes.Add (followToAdd);
	}

	public bool AreThereAnySpeicalPlanesLeft(){
		if (SpecialPlanes.Count > 0) {
			return true;
		} else {
			return false;
		}
	}

	public bool IsASpecialPlane(GameObject plane){
		if (SpecialPlanes.Contains(plane)) {
			return true;
		} else {
			return false;
		}
	}

	public void AddSpawnedPlayer(GameObject playerToAdd){
		// The spawned player is appended rather than placed at index 0, and it replaces the stored
		// player.
		AllyPlanes.Add( playerToAdd);
		player = playerToAdd;
	}

	public int GetNumEnemiesForMission(){
		return enemiesAtStart;
	}

	public bool AreThereAnyPlanesLeft(bool allyTargetNeeded){
		if (allyTargetNeeded == false) {
			if(EnemyPlanes.Count >0){
				return true;
			}else{
				return false;
			}
		}else{
			// More than one is needed because the player's own entry does not count as a remaining
			// ally.
			if(AllyPlanes.Count >1){
				return true;
			}else{
				return false;
			}
		}
	}

	public bool AreThereAnyFollowPlanesLeft(){
		if (FollowPlanes.Count > 0) {
			return true;
		} else {
			return false;
		}
	}

	public GameObject GetClosestPlaneTarget( bool enemyTargetNeeded, GameObject playerObject){
		GameObject closestPlaneToPlayer = null;

		List<GameObject>closestPlaneList= new List<GameObject>();
		if (enemyTargetNeeded == false) {
			if(AllyPlanes.Count == 0){return null;}
			for(int i=0; i < AllyPlanes.Count; i++){
				closestPlaneList.Add(AllyPlanes[i]);
			}
		}else{
			if(EnemyPlanes.Count == 0){return null;}
			for(int i=0; i < EnemyPlanes.Count; i++){
				closestPlaneList.Add(EnemyPlanes[i]);
			}
		}

		if (closestPlaneList.Count != 0) {
			// Walking backwards lets entries be removed without skipping ones not yet visited. The
			// index guard covers a removal at the last position.
			for(int i=closestPlaneList.Count-1; i >= 0; i--){

				if(i<closestPlaneList.Count){
					if(closestPlaneList[i].GetComponent<EnemyBuilding>() != null){
				
				
						// Invincible buildings are never offered as targets.
						if (closestPlaneList[i].GetComponent<EnemyBuilding>().isInvincible){
							closestPlaneList.Remove(closestPlaneList[i]);
						}
					}
				}

				if(i < closestPlaneList.Count){//check for the one offs that dont destry themseleves
					if(isThisPlaneStillAlive(enemyTargetNeeded,closestPlaneList[i]) == false){
					closestPlaneList.Remove(closestPlaneList[i]);
					}
				}
			}
		}

		if (closestPlaneList.Count == 0) {
			return null;
		}

		float smallestDist = Vector3.Distance (playerObject.transform.position, closestPlaneList [0].transform.position);

		for (int i = 0; i < closestPlaneList.Count; i++) {
			float testDist= Vector3.Distance(playerObject.transform.position, closestPlaneList[i].transform.position);
			// Using <= means a tie goes to the later entry in the list.
			if( testDist <= smallestDist){
				closestPlaneToPlayer = closestPlaneList[i];
				smallestDist= testDist;
			}
		}

		return closestPlaneToPlayer;
	}

	public bool isThisPlaneStillAlive(bool enemyTargetNeeded, GameObject planeObject){
		// The flag is ignored, so membership in either list counts as alive.
		if(AllyPlanes.Contains(planeObject) || EnemyPlanes.Contains(planeObject)){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Only the list for the requested side is checked.
	/// </summary>
	public bool isThisPlaneStillAliveAllyOrEnemy(bool enemyTargetNeeded, GameObject planeObject){
		if (enemyTargetNeeded == false) {
			if(AllyPlanes.Contains(planeObject)){
				return true;
			}else{
				return false;
			}
		} else {
			if(EnemyPlanes.Contains(planeObject)){
				return true;
			}else{
				return false;
			}
		}
	}
	/// <summary>
	/// Unlike AddNewEnemy, this leaves the mission enemy total unchanged.
	/// </summary>
	public void AddEnemy(GameObject planeObject){
		EnemyPlanes.Add (planeObject);
	}

	public void AddAlly(GameObject planeObject){
		AllyPlanes.Add (planeObject);
	}
}
