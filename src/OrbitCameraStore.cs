/*
 * The store's Main Camera: orbits the hangar plane (target) while the player drags with the mouse or
 * one touch, and eases back to the store view it started in once released. isInStoreView is true
 * while it rests there; ToggleStore keeps the store menus away while it is not.
 */
using UnityEngine;

public class OrbitCameraStore : MonoBehaviour {
	public Transform target;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public bool isInStoreView = true;

	private float distance;
	private float x, y, storeX, storeY;

	void Start () {
		Vector3 angles = transform.eulerAngles;
		x = storeX = angles.y;
		y = storeY = Mathf.DeltaAngle(0f, angles.x);
		distance = Vector3.Distance(transform.position, target.position);
	}

	void LateUpdate () {
		bool dragging = Input.touchCount > 0 || Input.GetMouseButton(0);
		Vector2 drag = Input.touchCount == 1 ? Input.GetTouch(0).deltaPosition * 0.1f : new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));

		if(dragging) {
			x += drag.x * xSpeed * 0.01f;
			y = Mathf.Clamp(y - drag.y * ySpeed * 0.01f, -80f, 80f);
		} else {
			x = Mathf.Lerp(x, x + Mathf.DeltaAngle(x, storeX), 4 * Time.deltaTime);
			y = Mathf.Lerp(y, storeY, 4 * Time.deltaTime);
		}
		isInStoreView = Mathf.Abs(Mathf.DeltaAngle(x, storeX)) < 1f && Mathf.Abs(y - storeY) < 1f;

		transform.rotation = Quaternion.Euler(y, x, 0);
		transform.position = transform.rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
	}
}
