/*
 * Drives two camera shakes: a continuous one kept running while shakePower exceeds 125 and the
 * player is alive and unpaused, and a one-shot hit shake scaled by damage.
 */
using UnityEngine;

public class CameraShakePlane : MonoBehaviour
{
	public float shakePower;
	public Thinksquirrel.CShake.CameraShake m_Shake;
	public Thinksquirrel.CShake.CameraShake m_ShakeShot;
	public bool playerIsDead;
	public bool pause;
	void Start ()
	{	
	}	
	void Update ()
	{
		// shakeCameraAmount multiplies by 10, so continuous shake starts once the supplied amount
		// passes 12.5.
		if(shakePower > 125 && !playerIsDead && !pause)
		{
			m_Shake.Shake(m_Shake.shakeType, 3, Vector3.one, Vector3.one, 0.02f, shakePower, 0, 1, true);
		}
		else
		{
			m_Shake.CancelShake(0f);
		}

		if(Input.GetKeyDown(KeyCode.G))
		{
			shotCameraShake(1);
		}

		if(Input.GetKeyDown(KeyCode.T))
		{
			shotCameraShake(10);
		}
		
	}
	public void shotCameraShake(float DamageTaken)
	{
		// Damage 1 gives 2 shakes, speed 52, decay 0.38; damage 10 gives 11 shakes, speed 70,
		// decay 0.2.
		DamageTaken= Mathf.Clamp(DamageTaken,1,10);
		m_ShakeShot.shakeAmount = new Vector3(DamageTaken,DamageTaken,DamageTaken);
		m_ShakeShot.numberOfShakes = Mathf.FloorToInt(DamageTaken+1);
		m_ShakeShot.speed = DamageTaken*2+50;
		m_ShakeShot.decay = Mathf.Lerp(0.4f,0.2f,DamageTaken/10);
		m_ShakeShot.Shake();
	
	}
	
	public void shakeCameraAmount(float ShakeAmount)
	{
		shakePower = ShakeAmount*10;
	}
	
	public void setPlaneDead(bool PlayerIsDead)
	{
		playerIsDead = PlayerIsDead;
	}
	void isPaused(bool paused)
	{
		pause = paused;
	}
}
