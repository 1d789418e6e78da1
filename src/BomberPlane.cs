using UnityEngine;

// Marks a plane as a bomber (MissionCombatSlowPlane adds it to the player).
public class BomberPlane : MonoBehaviour {
}
