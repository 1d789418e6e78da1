/*
 * A flak shell that detonates after a random delay, damaging planes within 50 units, then plays
 * effects and removes itself.
 */
using UnityEngine;

public class FlackExplosion : MonoBehaviour 
{
	public float timerToExpolde;

	bool exploded;

	public GameObject explosionParticles;

	void Start () 
	{
		// Integer Random.Range excludes the maximum, so the delay is 2, 3 or 4 seconds.
		timerToExpolde = Random.Range(2,5);
	}

	void Update () 
	{
		if(!exploded)
		{
			if(timerToExpolde >= 0)
			{
				timerToExpolde -= Time.deltaTime;
			}
			else
			{
				ExplosionDamage(transform.position,50);
				exploded = true;
			}
		}
	}

	void ExplosionDamage(Vector3 center, float radius) 
	{

		// Collect all the colliders in a sphere from the shell's current position to a radius of the explosion radius.
		Collider[] hitColliders = Physics.OverlapSphere(center, radius);

		for (int i = 0; i < hitColliders.Length; i++) 
		{

			if (hitColliders[i].gameObject.name == "PolyShootCollider")
			{

				// The hit collider sits two levels below the object holding PlaneMovement; each
				// such plane takes 1 damage.
				hitColliders[i].transform.parent.parent.GetComponent<PlaneMovement>().Hit(this.gameObject, 1,"regular");
			}

		}


		Instantiate(explosionParticles, transform.position,Quaternion.identity);

		timerToExpolde = Random.Range(2,5);

		GetComponent<AudioSource>().Play();
		// The object and its audio remain for 5 s before removal.
		Destroy(this.gameObject, 5);

	}
}
