/*
 * Moves a shell forward every frame. Lifetime seconds after each enable, it sends ClearSystem to
 * its own components and deactivates itself, so it can be re-enabled and reused.
 */
using UnityEngine;

public class TankProjectile : MonoBehaviour
{
	public float Speed;
	public float speedToApply;
	public float Lifetime;
	public Component smokeTrail;
	
	void Start ()
	{
		SetUpTrail();
	}

	void OnEnable ()
	{
		SetUpTrail();
	}

	void SetUpTrail ()
	{
		speedToApply = 0.0f;
		Invoke("DestroySelf", Lifetime);
	}

	void DestroySelf ()
	{
		gameObject.SendMessage("ClearSystem", true);
		speedToApply = 0.0f;
		gameObject.SetActive(false);
	}
	void OnDisable ()
	{
		CancelInvoke();
	}

	void Update ()
	{
		// Each frame moves Speed divided by 50 units without scaling by frame time, and the first
		// frame after an enable moves nothing.
		transform.position = transform.position + transform.forward * (speedToApply / 50.0f);
		speedToApply = Speed;
	}
}
