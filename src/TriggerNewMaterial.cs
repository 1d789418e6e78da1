/*
 * Plays one medal's rank-up Animator state after a delay and relays material upgrades to
 * MedalDisplay. The delay counts scaled Time.deltaTime, and once the state has played, particles
 * stay off.
 */
using UnityEngine;

public class TriggerNewMaterial : MonoBehaviour {

	public MedalDisplay medalDisplay;	

	public MedalType type;
	public string stateName;
	
	public GameObject particles;


	private float delay;

	private float elapsedTime;
	private Animator anim;
	
	private bool animate;

	private bool animationTriggered = false;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	void Update()
	{
		if(animate)
		{
			elapsedTime += Time.deltaTime;
			if(elapsedTime >= delay)
			{
				anim.Play(stateName);
				animate = false;
				animationTriggered = true;
			}
		}
	}

	public void SetParticlesActive(bool _active)
	{
		// Particles show only while no animation is pending or has played.
		particles.SetActive(_active && !animationTriggered && !animate);
	}

	public void TriggerNewMat()
	{
		// type is set by MedalDisplay.Start from this renderer's array index.
		medalDisplay.UpgradeMaterial(type);
	}

	public void PlayAnimationDelayed(float _delay)
	{
		SetParticlesActive(false);
		animate = true;
		delay = _delay;
		elapsedTime = 0;
	}
}
