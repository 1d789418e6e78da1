/*
 * Aims this object at a target, which is the scene object named Player unless one is set, and
 * shoots at it through PlaneMovement.Hit. Start may hide a sibling named MaximFlak, and Update
 * turns toward the target each frame. On a timer, Update fires when the target is close and aimed
 * at, and isPaused stops both turning and firing.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public GameObject targetObject;
	public bool keepBaseGun;
	public float turretTurnSpeed = 0.05f;
	public int levelOfTurret = 1;
	public float clampTurretMinX = -80;
	public float clampTurretMaxX = 10;
	public float shootRate = 0.3f;

	float shootTimer;
	bool pause;

	void Start () {
		if (targetObject == null)
			targetObject = GameObject.Find("Player");
		if (!keepBaseGun && transform.parent != null && transform.parent.Find("MaximFlak") != null)
			transform.parent.Find("MaximFlak").gameObject.SetActive(false);
	}

	// Turns toward the target within the pitch clamps and fires once aimed.
	void Update () {
		if (pause || targetObject == null)
			return;
		Vector3 toTarget = targetObject.transform.position - transform.position;
		if (toTarget == Vector3.zero)
			return;
		Vector3 aim = Quaternion.LookRotation(toTarget).eulerAngles;
		// DeltaAngle maps the 0–360 pitch to −180..180 so the clamp can work, turning 350 into
		// −10.
		float pitch = Mathf.Clamp(Mathf.DeltaAngle(0, aim.x), clampTurretMinX, clampTurretMaxX);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(pitch, aim.y, 0), turretTurnSpeed);

		shootTimer += Time.deltaTime;
		if (shootTimer < shootRate || toTarget.magnitude > 500 || Vector3.Angle(transform.forward, toTarget) > 5)
			return;
		shootTimer = 0;
		// Higher level turrets hit more often and harder.
		PlaneMovement plane = targetObject.GetComponent<PlaneMovement>();
		// Level 1 hits 40% of shots for 0.75 damage, and level 2 hits 50% for 1.0.
		if (plane != null && Random.value < 0.3f + 0.1f * levelOfTurret)
			plane.Hit(gameObject, 0.5f + 0.25f * levelOfTurret, "regular");
	}

	void isPaused (bool paused) {
		pause = paused;
	}
}
