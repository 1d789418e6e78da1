/*
 * Drops a bomb under gravity from the plane's velocity. Each frame it raycasts the path it is
 * about to travel and broadcasts OnTriggerEnter for colliders that are not its own children.
 * bombHitObject explodes it once, on a building (crediting the dropping plane and dealing power,
 * doubled with bigger bombs) or on terrain. Otherwise it is removed after 30 s.
 */
using UnityEngine;

public class BombMovement : MonoBehaviour {

	public PlaneMovement planeThatDropped;
	public Vector3 velocity;
	public float power = 10;

	bool exploded;

	void Start () {
		if (GameObject.Find("AppManager").GetComponent<AppManagerGame>().biggerBombs)
			power *= 2;
		Destroy(gameObject, 30);
	}

	// Falls from the plane; as the mover it tells its BombCollider what it passes into, and that reports the hit.
	void Update () {
		velocity += Vector3.down * 9.81f * Time.deltaTime;
		Vector3 step = velocity * Time.deltaTime;
		foreach (RaycastHit hit in Physics.RaycastAll(transform.position, step, step.magnitude))
			if (!hit.collider.transform.IsChildOf(transform))
				BroadcastMessage("OnTriggerEnter", hit.collider);
		transform.position += step;
		if (velocity != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(velocity);
	}

	public void bombHitObject(GameObject hitObject) {
		EnemyBuilding building = hitObject.GetComponent<EnemyBuilding>();
		// exploded stops a second report in the same frame from counting twice; objects that are
		// neither a building nor terrain are passed through.
		if (exploded || (building == null && hitObject.tag != "terrain"))
			return;
		exploded = true;
		if (building != null) {
			if (planeThatDropped != null)
				planeThatDropped.bombsHit++;
			building.Hit(gameObject, power, "bomb");
		}
		Destroy(gameObject);
	}
}
