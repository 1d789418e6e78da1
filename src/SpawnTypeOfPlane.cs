/*
 * Holds spawn settings for one plane: its type, ace flag, difficulty, formation size and
 * start-flight timer.
 */
using UnityEngine;

public class SpawnTypeOfPlane : MonoBehaviour 
{
	public string planeName;
	public bool isAce, attackFollowObjects;
	
	public int planeDifficultyLevel = 1; 
	
	public enum State {Camel, Bristol, Nieuport12, Snipe, Triplane, BE2C, Fokker, AEG, Albatros, Strutter}
	public State current;
	
	public float keepFlyingFowardFromStartTimer;
	public int howManyPlanesForFormation;
	public bool isEnemyFormation;

    
    private void Awake() {
        // Overwrites any inspector value, e.g. Triplane gives "Triplane".
        planeName = current.ToString();
    }
}
