/*
 * Repeatedly spawns an explosion prefab at this object's position, each time after a fresh random
 * delay between minTime and maxTime.
 */
using UnityEngine;

public class RandomSingleExplosion : MonoBehaviour {

	public float minTime;
	public float maxTime;
	public GameObject particleExplosion;
	public AudioSource soundExplosion;
	
	
	public float randomTime;
	
	void Start()
	{
		
		if(particleExplosion == null)
		{
			particleExplosion = Resources.Load("3DGame/Explosion") as GameObject;
		}
		
		setRandomTime();
	}

	void setRandomTime()
	{
		randomTime = Random.Range(minTime,maxTime);
	}

	void Update () {
		
		randomTime -= Time.deltaTime;
		
		// The delay is drawn again only after a spawn, so at most one explosion appears per frame.
		if(randomTime <= 0)
		{
			Instantiate(particleExplosion, transform.position, transform.rotation);
			setRandomTime();
		}
	}
	
}
