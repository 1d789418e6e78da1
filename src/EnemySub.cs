/*
 * Moves a submarine down 20 units and back up by easing its height each unpaused frame. SubDive
 * shields its live turrets and sinks it; SubRise teleports it under a chosen object at dive depth,
 * turns it to match and raises it twice as fast, re-arming the turrets. It starts paused until
 * isPaused(false) arrives.
 */
using UnityEngine;

public class EnemySub : MonoBehaviour 
{


	bool isDiving;

	public GameObject Turret1;
	public GameObject Turret2;

	/// <summary>
	/// Fraction of the remaining height covered per frame: 20 units away, the first frame moves
	/// 0.05.
	/// </summary>
	float speed = 2.5f /1000;

	float orgYPos;

	float diveYPos;

	public float currentYTarget;

	GameObject objectToEmergeFrom;

	bool pause;

	void Start () 
	{
		orgYPos = this.transform.position.y;

		diveYPos = orgYPos - 20;

		currentYTarget = orgYPos;
		
		pause = true;

	}

	void Update ()
	{
		if(!pause)
		{
			this.transform.position = Vector3.Lerp(this.transform.position, new Vector3(this.transform.position.x, currentYTarget, this.transform.position.z),speed);

		}
	}

	public void SubDive(GameObject ObjectToEmergeFrom)
	{
		isDiving = true;

		objectToEmergeFrom = ObjectToEmergeFrom;

		currentYTarget = diveYPos;

		speed = 2.5f /1000;


		// Turrets still alive are made untouchable, reset to 20 health, have their icon renderer
		// hidden and their Turret script disabled.
		if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().isThisPlaneStillAlive(true, Turret1))
		{
			Turret1.GetComponent<EnemyBuilding>().isInvincible = true;
			Turret1.GetComponent<EnemyBuilding>().health = 20;
			Turret1.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled = false;
			Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().enabled = false;
		}

		if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().isThisPlaneStillAlive(true, Turret2))
		{
			Turret2.GetComponent<EnemyBuilding>().isInvincible = true;
			Turret2.GetComponent<EnemyBuilding>().health = 20;
			Turret2.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled = false;
			Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().enabled = false;
		}
	}

	/// <summary>
	/// Needs an earlier SubDive to have set objectToEmergeFrom.
	/// </summary>
	public void SubRise()
	{
		this.transform.position = new Vector3(objectToEmergeFrom.transform.position.x,diveYPos,objectToEmergeFrom.transform.position.z);
		this.transform.rotation = objectToEmergeFrom.transform.rotation;
		currentYTarget = orgYPos;
		speed = 5.0f /1000;

		if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().isThisPlaneStillAlive(true, Turret1))
		{
			Turret1.GetComponent<EnemyBuilding>().isInvincible = false;
			Turret1.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled = true;
			Turret1.transform.Find("Turret").gameObject.GetComponent<Turret>().enabled = true;
		}
		
		if(GameObject.Find("PlaneManager").GetComponent<PlaneManager>().isThisPlaneStillAlive(true, Turret2))
		{
			Turret2.GetComponent<EnemyBuilding>().isInvincible = false;
			Turret2.GetComponent<EnemyBuilding>().Icon.GetComponent<Renderer>().enabled = true;
			Turret2.transform.Find("Turret").gameObject.GetComponent<Turret>().enabled = true;
		}

		// The sub itself only becomes hittable once both turret references are gone.
		if(Turret1 == null && Turret2 == null)
		{
			this.GetComponent<EnemyBuilding>().isInvincible = false;
		}
	}

	void isPaused(bool paused)
	{
		pause = paused;
	}
}
