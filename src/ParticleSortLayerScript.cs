/*
 * Puts this particle system's renderer on the foreground sorting layer with order 1 at start.
 */
using UnityEngine;

public class ParticleSortLayerScript : MonoBehaviour {
	void Start () 
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "foreground";
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 1;
	}
}
