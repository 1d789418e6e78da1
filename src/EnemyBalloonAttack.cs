/*
 * Makes a balloon fire at the object named Player at a fixed interval while it is within 300
 * units. Each shot draws a tracer line and sends Hit to a plane-tagged collider if the ray meets
 * one first.
 */
using UnityEngine;

public class EnemyBalloonAttack : MonoBehaviour 
{

	public Transform targetPlane;

	bool pause;

	public float shootTimer;
	float randomTimeToShoot;

	public GameObject gunSmoke;

	public AudioSource fire;

	Transform shootPosition;

	void Start()
	{
		targetPlane = GameObject.Find("Player").transform;

		shootPosition = this.gameObject.transform.Find("ShootPosition");

		FindRandomTime();

	}

	void Update () 
	{
		if(!pause)
		{
			shootTimer += Time.deltaTime;
			// With the 0.08 s interval at 60 fps (about 0.0167 s a frame) the fifth frame fires;
			// out of range, the timer just restarts.
			if(shootTimer > randomTimeToShoot)
			{
				if(Vector3.Distance(this.transform.position,targetPlane.transform.position) < 300)
				{
					ShootGun();
				}
				else
				{
					FindRandomTime();
					shootTimer = 0;
				}
			}
		}
	}

	void ShootGun()
	{
		Vector3 directionToPlane = targetPlane.position - shootPosition.transform.position;
		fire.Play();
		GameObject clone = Instantiate(gunSmoke, shootPosition.transform.position,this.transform.rotation) as GameObject;
		LineRenderer bullet = clone.GetComponent<LineRenderer>();
		bullet.SetPosition(0, shootPosition.transform.position);
		bullet.SetPosition(1, targetPlane.transform.position);
		RaycastHit hit;
		// Only the first collider on the ray counts, so an obstacle in between absorbs the shot.
		if(Physics.Raycast (shootPosition.transform.position, directionToPlane, out hit))
		{
			if(hit.collider.gameObject.tag.Contains("plane"))
			{
				hit.collider.gameObject.SendMessage("Hit",this.gameObject);
			}

		}

		FindRandomTime();
		shootTimer = 0;

	}

	void FindRandomTime()
	{
		randomTimeToShoot = 0.08f;
	}

	void isPaused(bool paused)
	{
		pause = paused;
	}
}
