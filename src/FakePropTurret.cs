using UnityEngine;

/// <summary>
/// Fake propeller turret. So instead of shooting bullets, the gun spews out smoke tracers
/// </summary>
public class FakePropTurret : MonoBehaviour {

	/// <summary>
	/// If the gun is currently paused or not
	/// </summary>
	public bool pause;

	/// <summary>
	/// The shoot rate.
	/// </summary>
	public float shootRate;

	/// <summary>
	/// The shoot timer.
	/// </summary>
	public float shootTimer;

	public GameObject gunSmoke;
	public GameObject gunSmokeTracer;
	public AudioSource fire;

	/// <summary>
	/// Shortly after fireing, give the gun a cool down period so the gun is not beeping incessantly to inspire fear actually work.
	/// </summary>
	/// <value>The burst timer total.</value>
	public float burstTimerTotal = 0.15f;
	public float burstTimer;
	public float coolDownTimerTotal = 5;
	public float coolDownTimer;

	/// <summary>
	/// The pooler for the spawning and removing of the smoke tracers
	/// </summary>
	private ObjectPooler smokeTracerPooler;//so i can add shooting that way
	
	private float noiseAmount = 0.03f;
	
	void Start () {
		shootRate = 0.4f;
		smokeTracerPooler = GameObject.Find("ParticlePoolerSmokeTracer").GetComponent<ObjectPooler>();
	}

	void Update () {
		if(!pause)
		{
			shootTimer += Time.deltaTime;
			if(shootTimer > shootRate && coolDownTimer <= 0)
			{
				ShootGun();
				burstTimer += Time.deltaTime;
			}
			if(burstTimer > burstTimerTotal )
			{
				coolDownTimer = coolDownTimerTotal;
				burstTimer = 0;
			}
			if(coolDownTimer > 0){
				coolDownTimer -= Time.deltaTime;
			}
		}
	}
	
	private void ShootGun()
	{
		Vector3 offset = new Vector3(Random.Range(-noiseAmount,noiseAmount),Random.Range(-noiseAmount,noiseAmount),Random.Range(-noiseAmount,noiseAmount));
		GameObject tracer = smokeTracerPooler.GetPooledObject();
		tracer.transform.position = gameObject.transform.position;
		tracer.transform.rotation = transform.rotation * Quaternion.Euler(offset);
		tracer.SetActive(true);//add to activation table
		shootTimer = 0;
	}

	/// <summary>
	/// If the game is paused or unpaused
	/// </summary>
	/// <param name="paused">If set to <c>true</c> paused.</param>
	void isPaused(bool paused)
	{
		pause = paused;
	}
}
