using UnityEngine;
using UnityEngine.UI;

public class TowTargetsManager : MonoBehaviour {

	private GameObject targetOrg; 					// The target prefab in the "Resources" folder, loaded in the Start() function

	private GameObject target1; 					// The last target spawned

	private GameObject target2; 					// The second target inside a wave of targets

	private GameObject target3; 					// The third target inside a wave of targets

	public int wavesOfTargetsShotCount; 			// Wave Counter of what wave is it, that the player has to shoot down,  begins with 0!

	public int wavesOfTargetsShotCountTotal; 		// Displayed to the player as the amount of waves that he has to shoot to WIN

	private GameObject locatorR; 					// When there are two targets in the wave, one spawns at the RIGHT position of the FORWARD vector of the plane

	private GameObject locatorC; 					// When wave has one target, it spawns at the CENTER position to the FORWARD vector of the plane

	private GameObject locatorL; 					// When there are two targets in the wave, one spawns at the LEFT position of the FORWARD vector of the plane

	private Text scoreDisplay; 						// Text to show the player in which wave he is in and how many there are to complete level, HERE we change the value of the TEXT to show

	void Start () {
	
		targetOrg = Resources.Load("3DGame/TowTarget") as GameObject;							// Load the target prefab in the "Resources" folder
		
		wavesOfTargetsShotCountTotal = 5;														// How many waves of targets do we have to shoot to WIN the level
		
		scoreDisplay = GameObject.Find("ScoreCountDisplay").GetComponent<Text>();				// Connect TEXT of what wave we are on to the TEXT in the SCENE
		
		locatorR = GameObject.Find("LocatorR");													// Locator for RIGHT TARGET in a wave of two
		
		locatorL = GameObject.Find("LocatorL");													// Locator for LEFT TARGET in a wave of two exclusively
		
		locatorC = GameObject.Find("LocatorC");													// Locator for CENTER TARGET in a wave if its just a singular wave spawn point in center
	}


	void Update () {
		
		if(GameObject.Find("TowTarget(Clone)") == null)														// No target left, spawn the next wave
		{
			int intLocalRandom = UnityEngine.Random.Range(1,3);												// Use the intLocalRandom to pick if we have 1 or 2 enemies
			
			if(intLocalRandom == 1)
			{
				//The wave has one target only!!
				spawnOneTarget(locatorC);
			}
			
			if(intLocalRandom == 2)
			{
				//The wave has two targets
				spawnOneTarget(locatorR);
				
				spawnOneTarget(locatorL);
			}
			
			wavesOfTargetsShotCount++;																	// Every time we spawn a wave, increase the counter for the amount of waves we done
			
			// Update the TEXT for the player to know what wave is he on and how many are to do left in the level
			scoreDisplay.text = "Wave "+wavesOfTargetsShotCount.ToString()+" of "+wavesOfTargetsShotCountTotal.ToString();			
		}
	}
	
	
	
	void spawnOneTarget(GameObject locator)
	{
		target1 = Instantiate(targetOrg, locator.transform.position, Quaternion.identity) as GameObject;
		
		target1.transform.rotation = gameObject.transform.rotation;
		
		// And then parent it to this object
		target1.transform.parent = gameObject.transform; 
	}
	
}
