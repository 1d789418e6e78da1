/*
 * Editor-only bridge that mirrors a plane's PlaneMovement tuning, the shoot button's rate and the
 * avoidance sphere's scale into inspector fields. Each Update copies the live values in, and
 * OnValidate, run when a field is edited in the inspector, pushes all fields back out. OnValidate
 * sets isBeingEdited so the next Update skips one pull and does not overwrite the edit before it
 * takes effect.
 */
using UnityEngine;

public class EditPlaneDuringGameplay : MonoBehaviour 
{
	/// <summary>
	/// Holds no data the code reads; it only groups the player fields apart from the AI fields
	/// below.
	/// </summary>
	public string Player___________ = string.Empty;
	
	public float HealthOfPlaneOriginal;
    public float HealthOfPlaneCurrent;
    public float SpeedOfPlaneOriginal;
	public float SpeedOfPlaneCurrent;
	public float NoiseOnGun;
	public float AvoidOtherPlanesSizeOfSphereScale;
	public float PowerOfPlaneBullets;
	public float PlayerShootRate;
	public float PlayerTurnLRDamp;
	public float PlayerTurnUDDamp;

	public string AI___________ = string.Empty;
	public float AITurnDamp;
	public float AIShootRate;
	public float AIDodgeModeTotalTime;
	public float AIChanceOfAerobaticsFrom0To1;
	/// <summary>
	/// Pulled from AIDifficulty but never pushed back, so edits to it are overwritten.
	/// </summary>
	public float AICurrentLevelDontChange;

	PlaneMovement planeMovement;

	GameObject AvoidOtherPlanesSizeOfSphere;

	bool isBeingEdited;


	void Start()
	{
		// Outside the editor the component removes itself; Destroy takes effect at the end of the
		// frame, so the rest of Start still runs.
		if (!Application.isEditor)
		{
			Destroy(this);
		}
		planeMovement = this.gameObject.GetComponent<PlaneMovement>();
		AvoidOtherPlanesSizeOfSphere = this.transform.Find("CollisionAvoidSphere").gameObject;
		GetValuesFromPlane();
	}

	void Update()
	{
		if(!isBeingEdited)
		{
			GetValuesFromPlane();
		}
		isBeingEdited = false;
	}
	
	void OnValidate()
	{
		planeMovement = this.gameObject.GetComponent<PlaneMovement>();
		planeMovement.orgHealth = HealthOfPlaneOriginal;
		planeMovement.health = HealthOfPlaneCurrent;
		planeMovement.OrgSpeedOfPlane = SpeedOfPlaneOriginal;
		planeMovement.speedOfPlane = SpeedOfPlaneCurrent;
		planeMovement.powerOfPlaneBullets = PowerOfPlaneBullets;
		if(GameObject.Find("ShootButton") != null)
		{
			GameObject.Find("ShootButton").GetComponent<ShootButton>().shootRate = PlayerShootRate;
		}
		planeMovement.randomNoiseAmount = NoiseOnGun;
		planeMovement.playerTurnDampaningDamageTurn = PlayerTurnLRDamp;
		planeMovement.playerTurnDampaningDamageHeight = PlayerTurnUDDamp;
		planeMovement.aiTurnSpeed = AITurnDamp;
		planeMovement.AIShootRate = AIShootRate;
		planeMovement.dodgeModeCountDownOrg = AIDodgeModeTotalTime;
		// OnValidate can run before Start has found the sphere, hence this null check;
		// GetValuesFromPlane has none and needs Start first.
		if(AvoidOtherPlanesSizeOfSphere != null)
		{
			AvoidOtherPlanesSizeOfSphere.transform.localScale = new Vector3(AvoidOtherPlanesSizeOfSphereScale,AvoidOtherPlanesSizeOfSphereScale,AvoidOtherPlanesSizeOfSphereScale);
		}
		planeMovement.AIChanceOfAerobatics = AIChanceOfAerobaticsFrom0To1;
		isBeingEdited = true;

	}

	void GetValuesFromPlane()
	{
		AICurrentLevelDontChange = planeMovement.AIDifficulty;
		HealthOfPlaneOriginal = planeMovement.orgHealth;
		HealthOfPlaneCurrent = planeMovement.health;
		SpeedOfPlaneOriginal = planeMovement.OrgSpeedOfPlane;
		SpeedOfPlaneCurrent = planeMovement.speedOfPlane;
		PowerOfPlaneBullets = planeMovement.powerOfPlaneBullets;
		if(GameObject.Find("ShootButton") != null)
		{
			PlayerShootRate = GameObject.Find("ShootButton").GetComponent<ShootButton>().shootRate;
		}
		NoiseOnGun = planeMovement.randomNoiseAmount;
		PlayerTurnLRDamp = planeMovement.playerTurnDampaningDamageTurn;
		PlayerTurnUDDamp = planeMovement.playerTurnDampaningDamageHeight;
		AITurnDamp = planeMovement.aiTurnSpeed;
		AIShootRate = planeMovement.AIShootRate;
		AIDodgeModeTotalTime = planeMovement.dodgeModeCountDownOrg;
		// The sphere scale is kept uniform, so only the x axis is read back.
		AvoidOtherPlanesSizeOfSphereScale = AvoidOtherPlanesSizeOfSphere.transform.localScale.x;
		AIChanceOfAerobaticsFrom0To1 = planeMovement.AIChanceOfAerobatics;

	}
}
