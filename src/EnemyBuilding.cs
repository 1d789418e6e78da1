/*
 * Health, damage and death for a ground target or building that planes can shoot, bomb or crash
 * into. Awake caches the scene managers and, for objects tagged TempBuild, compares their mission
 * number with the current one to make them an enemy target, an inert prop, a wreck or nothing. Hit
 * applies weakness multipliers and distance falloff, and at zero health removes the target from
 * PlaneManager, pays mission money, credits kills, spawns effects and swaps in destroyed meshes.
 * TurnInvincible then keeps later hits from running the death path again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBuilding : MonoBehaviour
{
	AppManagerGame appManager;
	GameManager gameManager;

	/// <summary>
	/// Starting value; Awake copies it into orgHealth.
	/// </summary>
	public float health = 20;

	public float orgHealth;
	public bool isEnemy = true;

	public AudioSource audioExplode;

	public bool CantBeHurtByEnemy;

	/// <summary>
	/// Shots from this distance or farther do no damage; closer ones scale down linearly.
	/// </summary>
	float maxDistanceBulletCanDamagePlane = 1000;

	public int moneyWorthWhenKilled = 10;

	public GameObject smokeParticles;
	public GameObject explosionParticles;
	public GameObject damageParticles;

	public bool cannotExplode;
	public bool cannotSmoke;

	public GameObject objectThatIsRendered;
	public GameObject objectThatIsRendered1;
	public GameObject objectThatIsRendered2;

	public Mesh objectThatIsDestroyed;
	public Mesh objectThatIsDestroyed1;
	public Mesh objectThatIsDestroyed2;
	public Texture objectThatIsDestroyedTexture;

	public List<GameObject> otherObjectToDestoryWhenDead = new List<GameObject>();

	public int tempBuildMissionNum;

	public bool dontDestoryObjectWhenKilled;

	public GameObject Icon;

	public bool isInvincible;

	public GameObject spawnPointObjectAI;

	/// <summary>
	/// Chosen in Awake from the damage particle's name; Spark needs it found whenever
	/// damageParticles is set.
	/// </summary>
	public GameObject damageParticlesPooler;

	public bool dontGetAddedAsEnemyWhenStart;

	public bool dontDestroyIfKilledInPervousMission;

	public bool fallToGroundWhenDead;

	public bool isWeakToIncendiary;
	public bool isWeakToHardened;

	public PlaneManager planeManager;
	public GamePlayManager gamePlayManager;

	public bool getRidOfColliderWhenKilled;

	void Awake()
	{		
		orgHealth = health;
		
		appManager = GameObject.Find("AppManager").GetComponent<AppManagerGame>();

		gameManager = GameObject.Find("AppManager").GetComponent<GameManager>();
		
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();

		gamePlayManager = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
		
		if(transform.Find("Icon") != null && Icon == null)
		{
			Icon = transform.Find("Icon").gameObject;
		}

		if(damageParticles != null)
		{
			if(damageParticles.name == "BND_GunSparks")
			{
				damageParticlesPooler = GameObject.Find("ParticlePoolerDamageSparks");
			}

			if(damageParticles.name == "BND_GunDirt")
			{
				damageParticlesPooler = GameObject.Find("ParticlePoolerDamageDirt");
			}
		}

		// TempBuild example with current mission 5: number 0 or 7 becomes inert with its icon
		// hidden, 5 becomes an enemy target, 3 is destroyed or kept as a wreck.
		if(this.gameObject.tag == "TempBuild")
		{

			int CurrentMission = gameManager.GetMission();

			// If the current mission is also 0, the equality check below runs too and retags the
			// object as an enemy.
			if(tempBuildMissionNum > CurrentMission || tempBuildMissionNum == 0)
			{

				if(Icon != null)
				{
					Icon.SetActive(false);

				}
				this.gameObject.tag = "nonplaneBuilding";

			}

			if(tempBuildMissionNum == CurrentMission)
			{

				this.gameObject.tag = "planeBuildingEnemy";
				
				if(!dontGetAddedAsEnemyWhenStart)
				{
					planeManager.AddNewSpecial(this.gameObject);
				}
			}

			if(tempBuildMissionNum < CurrentMission && tempBuildMissionNum != 0)
			{
				// A kept wreck is made invincible and retagged so it no longer counts as a target.
				if(!dontDestroyIfKilledInPervousMission)
				{
					Destroy(this.gameObject);
				}
				else
				{
					TurnInvincible();
					DestroyedModel();

					if(transform.Find("Icon") != null)
					{
						Destroy(transform.Find("Icon").gameObject);
					}
					
									
					this.gameObject.tag = "nonplaneBuilding";

					if(otherObjectToDestoryWhenDead.Count > 0)
					{
						for (int i = 0; i < otherObjectToDestoryWhenDead.Count; i++)
						{
							Destroy(otherObjectToDestoryWhenDead[i]);
						}
					}
				}
			}
		}
	}

	void Start()
	{

		if(this.gameObject.tag == "planeBuildingAlly" && Icon != null)
		{
			Icon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite> ("3DGame/Icons/GroundFriendIcon");
		}


	}

	void Update()
	{
		// Editor shortcut: E drops health to 1 so the next damaging hit kills.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.E))
		{
			health = 1;
		}
	}

	public void Spark(RaycastHit posToSpark)
	{
		if(damageParticles != null)
		{
			// Reuses a pooled particle and points its up axis along the surface normal at the hit
			// point.
			GameObject Particle = damageParticlesPooler.GetComponent<ObjectPooler>().GetPooledObject();
			
			Particle.transform.position = posToSpark.point;
			Particle.transform.rotation = Quaternion.identity;
			Particle.transform.up = posToSpark.normal;
			
			Particle.SetActive(true);
		}
	}

	public void Hit(GameObject objectThatShot, float powerOfBullet, string TypeOfBullet)
	{
		// Each matching weakness doubles the damage, e.g. 3 becomes 6.
		if(isWeakToIncendiary && TypeOfBullet == "incendiary")
		{
			powerOfBullet = powerOfBullet * 2;
		}
		if(isWeakToHardened && TypeOfBullet == "hard")
		{
			powerOfBullet = powerOfBullet * 2;
		}

		if(!isInvincible)
		{
			// Anything whose name contains Bomb does full damage regardless of distance.
			if(objectThatShot.name.Contains("Bomb"))
			{
				health -= powerOfBullet;
			}
			else
			{
				if(Vector3.Distance(this.gameObject.transform.position,objectThatShot.transform.position) < maxDistanceBulletCanDamagePlane)
				{
					// Example: power 2 from 250 units deals 2 × (1 − 250/1000) = 1.5.
					health -= powerOfBullet * (1-(Vector3.Distance(this.gameObject.transform.position,objectThatShot.transform.position)/maxDistanceBulletCanDamagePlane));
				}
			}
			
			// Warns the crosshair when the player shoots an ally; the damage still applies.
			if(objectThatShot.name == "Player" && this.gameObject.tag == "planeBuildingAlly")
			{
				gamePlayManager.mainShootCrossHair.gameObject.SendMessage("dontShootAlly");
				
			}
			
			// Death path: TurnInvincible below sets health to 10000 and blocks later hits, so it
			// runs once.
			if(health <= 0)
			{

				planeManager.RemoveFromList(this.gameObject, isEnemy);

				if(!cannotExplode && explosionParticles != null)
				{

					if(!cannotSmoke && smokeParticles != null)
					{
						GameObject Smoke = Instantiate(smokeParticles, this.transform.position, Quaternion.identity) as GameObject; 
						
						Smoke.transform.parent = this.gameObject.transform;
					}

					Instantiate(explosionParticles, this.transform.position, Quaternion.identity);

				}

				bool hitByBomb = objectThatShot.name.Contains("Bomb");

				// Money and kill credit go only to enemy targets killed by the player plane or a
				// bomb; bomb kills are credited to the current player from PlaneManager.
				if(objectThatShot.name == "Player" || hitByBomb)
				{
				
					if(this.gameObject.tag == "planeBuildingEnemy")
					{


						
						gamePlayManager.AddMissionMoney(moneyWorthWhenKilled);

						planeManager.SetLastEnemyPlaneKilled(this.gameObject);

						if(!hitByBomb)
						{
							objectThatShot.GetComponent<PlaneMovement>().IncreaseAmountOfEnemiesKilled();
						}
						else
						{
							planeManager.GetNewPlayer().GetComponent<PlaneMovement>().IncreaseAmountOfEnemiesBombed();
						}

					}

				}

				if(getRidOfColliderWhenKilled)
				{
					this.GetComponent<Collider>().enabled = false;
				}

				// Objects with a CharacterController are told to crash and are kept rather than
				// destroyed.
				if(this.GetComponent<CharacterController>() != null)
				{
					this.gameObject.SendMessage("CrashOffRoad");
					dontDestoryObjectWhenKilled = true;
				}

				if(fallToGroundWhenDead && (this.GetComponent<MoveForward>() != null))
				{
					this.GetComponent<MoveForward>().enabled = true;
					this.GetComponent<MoveForward>().stopBeforeHittingGround = true;
				}

				// Destroy is deferred to the end of the frame, so the retag, model swap and
				// cleanup below still run.
				if(!dontDestoryObjectWhenKilled)
				{
					Destroy(this.gameObject);
				}
				this.gameObject.tag = "Untagged";

				TurnInvincible();					
				DestroyedModel();

				if(Icon != null)
				{
					Destroy(Icon);
				}

				if(otherObjectToDestoryWhenDead.Count > 0)
				{
					for (int i = 0; i < otherObjectToDestoryWhenDead.Count; i++)
					{
						Destroy(otherObjectToDestoryWhenDead[i]);
					}
				}
				
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Stops physical collisions with everything except polyCollider and bomb objects, which
		// still need this trigger.
		if(other.gameObject.tag != "polyCollider" && other.gameObject.tag != "bomb" &&other.GetComponent<Collider>().enabled && this.GetComponent<Collider>().enabled)
		{
			Physics.IgnoreCollision(other.GetComponent<Collider>(),this.GetComponent<Collider>());
		}
		
		// A polyCollider under a parent not tagged AI means a non-AI plane crashed into this
		// object; that plane is killed.
		if(other.tag == "polyCollider" && other.transform.parent != null)
		{
			if(!other.transform.parent.tag.Contains("AI"))
			{
				other.gameObject.transform.parent.GetComponent<PlaneMovement>().KillPlane(true, this.name);

				// && binds before ||: a non-special target is always hit, a special one only when
				// not invincible and not the last special. The building names itself as the
				// shooter, so the distance falloff is zero.
				if(!isInvincible && planeManager.IsASpecialPlane(this.gameObject) && planeManager.SpecialPlanes.Count != 1 || !planeManager.IsASpecialPlane(this.gameObject))
				{
					health = 0;
					Hit(this.gameObject,1,"regular");
				}
			}

		}


	}

	/// <summary>
	/// Swaps each assigned renderer to its destroyed mesh, all sharing one destroyed texture, and
	/// removes the Icon child.
	/// </summary>
	void DestroyedModel()
	{
		if(objectThatIsRendered != null)
		{
			objectThatIsRendered.GetComponent<Renderer>().material.mainTexture = objectThatIsDestroyedTexture; 
			objectThatIsRendered.GetComponent<MeshFilter>().mesh = objectThatIsDestroyed;
		}
		if(objectThatIsRendered1 != null)
		{
			objectThatIsRendered1.GetComponent<Renderer>().material.mainTexture = objectThatIsDestroyedTexture; 
			objectThatIsRendered1.GetComponent<MeshFilter>().mesh = objectThatIsDestroyed1;
		}
		
		if(objectThatIsRendered2 != null)
		{
			objectThatIsRendered2.GetComponent<Renderer>().material.mainTexture = objectThatIsDestroyedTexture; 
			objectThatIsRendered2.GetComponent<MeshFilter>().mesh = objectThatIsDestroyed2;
		}

		if(transform.Find("Icon") != null)
		{
			Destroy(transform.Find("Icon").gameObject);
		}
	}

	void TurnInvincible()
	{
		// 10000 keeps health far above zero even if isInvincible is later cleared, as EnemySub
		// does.
		health = 10000;
		isInvincible = true;
	}

	void SetIconActive(bool iconActive)
	{
		// Requires Icon to be set.
		Icon.SetActive(iconActive);
	}
}
