/*
 * Flies the player, allied and enemy planes. Start reads the managers, the role from the tag, the
 * plane type and stat levels into health, speed and gun values. Update runs timers, reload, flips
 * and formation, then either tilt/keyboard flight or AI steering, then moves forward. Guns raycast
 * through Cast and FireBullet, and bombs are spawned from Resources. Hit and Die apply damage,
 * credit kills and fail the mission for the player, and the counters feed the result and medal
 * getters. Start must run before Hit or ShootGun, which use what it fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneMovement : MonoBehaviour {

	// Set by the missions straight after Instantiate, read in Start.
	public string planeTypeName = string.Empty;
	/// <summary>
	/// Its SpawnTypeOfPlane gives the AI plane's type, level, ace flag and target preference.
	/// </summary>
	public GameObject spawnPointObjectAI;
	/// <summary>
	/// Mode 1 lets AIShoot fire; mode 4 fires from the BackSeatCamera child and puts the swipe
	/// control in back-seat mode.
	/// </summary>
	public int shootMode = 1;
	public bool dontStartPaused;
	public bool pause = true;
	/// <summary>
	/// With isAI set, even the player plane flies by AIFlight.
	/// </summary>
	public bool isAI;
	public bool disableShowingHUD;
	public bool askPlayerForRespawn;

	// Player flight
	public Vector3 gyro;
	/// <summary>
	/// When true, the next PlayerFlight takes the current tilt as neutral.
	/// </summary>
	public bool setOffset = true;
	public float speedOfPlane;
	public float OrgSpeedOfPlane;
	public float maxHeight = 1500;
	/// <summary>
	/// Turn and climb rates at zero health are scaled by these factors.
	/// </summary>
	public float playerTurnDampaningDamageTurn = 0.6f;
	public float playerTurnDampaningDamageHeight = 0.6f;
	/// <summary>
	/// 0 means no flip, 1 a left roll, 2 a right roll.
	/// </summary>
	public int typeOfCurrentFlip;
	public bool canBrake = true;
	public float brakePowerAnimation;
	public GameObject cameraFollowObject;
	public GameObject playerMainModel;
	public GameObject arrow;

	// AI
	public float AIDifficulty = 5;
	public float aiTurnSpeed = 1.5f;
	public float AIShootRate;
	public float dodgeModeCountDownOrg = 2;
	public float AIChanceOfAerobatics = 0.2f;
	public float randomNoiseAmount;
	public float powerOfPlaneBullets;
	public Transform targetCurrent;
	public Transform targetPlane;
	public Transform targetFrontOfPlane;
	public bool aiFollowMode;
	public bool aiFollowModeLoop;
	/// <summary>
	/// 50 waypoint slots; the first null slot ends the path.
	/// </summary>
	public Transform[] followTargetsList = new Transform[50];
	public Vector3 aiTargetPositionFollow;
	public int aifollowIndex;
	public bool aiFormation;
	public GameObject followBehindTargetFormationFlyingPlayer;
	public bool followBehindTargetFormationFlyingBackSeatBoost;
	public GameObject backSeatGunnerTarget;
	public bool isInvisableFormationLeader;
	public List<GameObject> invisableFollowerPlanes = new List<GameObject>();
	public float invisableFormationLeaderHowLongToFlyInFormationFromIntro;
	public bool addBackSetAITurret;
	public bool noAIGunnerForBristol;
	public float groundDistanceLimitOrg = 40;
	public bool cantBeShot;

	// Guns and bombs
	public bool turnOffGun;
	public int bulletCountClip;
	public int bulletCountTotalClip = 30;
	public bool reloadingGun;
	public bool bombingAllowed = true;
	public bool bombingKeepPlaneSteady;
	/// <summary>
	/// Raised by BombMovement when one of this plane's bombs hits a building.
	/// </summary>
	public int bombsHit;

	// Health
	public float health;
	public float orgHealth;
	public int healthBonus;
	/// <summary>
	/// Any positive value replaces the health computed in Start.
	/// </summary>
	public int bomberHealthOverride;
	public bool planeDead;
	public bool isInvincible;
	public bool planeCanBreakUpUnderHighSpeed;
	public bool crashLanding;
	public bool crashLandingToEndMission;

	// Victory
	public bool victoryCutScenePlay;
	public bool keepFlyingForwardForVictory;
	public bool endFlyingForwardForVictoryIfPlayerHitsObject;

	/// <summary>
	/// Converts speedOfPlane to units per second for flight and for the bomb's starting velocity.
	/// </summary>
	const float speedScale = 4f;
	const float reloadTime = 2f;
	const float bombRate = 1f;

	PlaneManager planeManager;
	GamePlayManager gamePlayManager;
	AppManagerGame appManager;
	SpawnTypeOfPlane spawnType;
	SetMissionBubbleSize missionBubble;
	ShootButton shootButton;
	BulletDisplayGUI bulletDisplay;

	bool isPlayer;
	bool isEnemy;
	bool isAce;
	bool braking;
	bool landed;
	bool outOfBounds;
	bool shootFromCamera;
	bool healthKitUsed;
	float shootRate;
	float shootTimer;
	float rearGunTimer;
	float reloadTimer;
	/// <summary>
	/// Starting at bombRate lets the first bomb drop at once.
	/// </summary>
	float bombTimer = bombRate;
	float flipAngle;
	float dodgeTimer;
	float formationTimer;
	/// <summary>
	/// Starts 10 s in the past so the first kill can never count as a multikill.
	/// </summary>
	float lastKillTime = -10;
	float xSensitivity;
	float ySensitivity;
	int xInvert;
	int yInvert;
	int bulletsShot;
	int bulletsHit;
	int bombsDropped;
	int enemiesBombed;
	int enemiesKilled;
	int acesKilled;
	int multikills;
	Vector3 tiltOffset;
	Vector3 dodgeDirection;
	GameObject avoidObject;
	string typeOfBullets = "regular";

	void Start () {
		// These objects are looked up by name and must exist in the scene.
		planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
		gamePlayManager = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
		appManager = GameObject.Find("AppManager").GetComponent<AppManagerGame>();
		missionBubble = FindObjectOfType<SetMissionBubbleSize>();
		// The tag decides the role: "planePlayer" is the player, "planeAI" an enemy, anything else
		// an ally.
		isPlayer = tag == "planePlayer";
		isEnemy = tag == "planeAI";
		if (dontStartPaused)
			pause = false;

		if (spawnPointObjectAI != null)
			spawnType = spawnPointObjectAI.GetComponent<SpawnTypeOfPlane>();
		// An empty type name falls back to the app's current plane for the player, else the spawn
		// point's plane name.
		if (planeTypeName == string.Empty)
			planeTypeName = isPlayer ? appManager.currentPlane : spawnType != null ? spawnType.planeName : string.Empty;
		isAce = isEnemy && spawnType != null && spawnType.isAce;

		// The player flies its upgrade levels, the AI the level of its spawn point.
		int aiLevel = spawnType == null ? 1 : spawnType.planeDifficultyLevel + (isAce ? 5 : 0);
		StoreUpgradeValues upgrades = appManager.GetComponent<StoreUpgradeValues>();
		// Health bonus levels are added before the cap: level 17 plus bonus 4 reads entry 19.
		orgHealth = upgrades.durabliltyUpgrades[Mathf.Min(StatLevel("Durability", aiLevel) + healthBonus, 19)];
		shootRate = upgrades.wepondSpeedUpgrades[StatLevel("WepondSpeed", aiLevel)];
		randomNoiseAmount = upgrades.wepondAccuracyUpgrades[StatLevel("WepondAccuracy", aiLevel)];
		powerOfPlaneBullets = upgrades.wepondDamageUpgrades[StatLevel("WepondDamage", aiLevel)];
		// A speed already set before Start is kept instead of the engine table.
		if (speedOfPlane == 0)
			speedOfPlane = upgrades.engineUpgrades[StatLevel("Engine", aiLevel)];
		OrgSpeedOfPlane = speedOfPlane;
		// Difficulty 5 doubles the interval between AI shots (3 - 1 = 2); 10 keeps it equal to
		// shootRate.
		AIShootRate = shootRate * (3 - AIDifficulty / 5);

		// Only allies double; the bomber override below is applied afterwards, so it replaces the
		// doubled value.
		if (!isPlayer && !isEnemy && appManager.strongerAllies)
			orgHealth *= 2;
		if (bomberHealthOverride > 0)
			orgHealth = bomberHealthOverride;
		health = orgHealth;

		// Enemies always keep "regular" bullets.
		string bullets = isPlayer ? appManager.typeOfBulletsForPlayer : isEnemy ? null : appManager.typeOfBulletsForAlly;
		if (!string.IsNullOrEmpty(bullets))
			typeOfBullets = bullets;

		if (isPlayer) {
			if (appManager.doubleClipAmount)
				bulletCountTotalClip *= 2;
			// Only these two plane types gain the rear turret, and only once their bonus is
			// unlocked.
			if ((planeTypeName == "Nieuport12" || planeTypeName == "Bristol") && SecurePlayerPrefs.GetInt(planeTypeName + "BonusUnlocked") == 1)
				addBackSetAITurret = true;
			xSensitivity = SecurePlayerPrefs.GetFloat("controlsXSensitivity");
			ySensitivity = SecurePlayerPrefs.GetFloat("controlsYSensitivity");
			// An unset (zero) X sensitivity sets both axes to 0.7, even if a Y value was saved.
			if (xSensitivity == 0)
				xSensitivity = ySensitivity = 0.7f;
			// Only a stored -1 inverts; any other value counts as 1.
			xInvert = SecurePlayerPrefs.GetInt("controlsXInvert") == -1 ? -1 : 1;
			yInvert = SecurePlayerPrefs.GetInt("controlsYInvert") == -1 ? -1 : 1;
			bulletDisplay = FindObjectOfType<BulletDisplayGUI>();
			if (bulletDisplay != null)
				bulletDisplay.maxClipSize = bulletCountTotalClip;
			if (GameObject.Find("ShootButton") != null) {
				shootButton = GameObject.Find("ShootButton").GetComponent<ShootButton>();
				shootButton.SetShootMode(shootMode);
				shootButton.SetFireRateGun(shootRate);
			}
			if (shootMode == 4)
				GetComponent<SwipeFlipPlane>().SetBackSeatMode();
		}
		else if (GetComponent<SwipeFlipPlane>() != null) {
			// Planes that are not the player lose the swipe-flip control.
			Destroy(GetComponent<SwipeFlipPlane>());
		}
		// The clip is filled after any doubling above.
		bulletCountClip = bulletCountTotalClip;

		// A path-following plane starts at its current waypoint.
		if (aiFollowMode && followTargetsList[aifollowIndex] != null) {
			targetCurrent = followTargetsList[aifollowIndex];
			aiTargetPositionFollow = targetCurrent.position;
		}

		// The invisible leader is hidden, can't be shot and has its Poly colliders off until its
		// formation time runs out.
		if (isInvisableFormationLeader) {
			HideAI(false);
			cantBeShot = true;
			foreach (Collider polyCollider in transform.Find("Poly").GetComponentsInChildren<Collider>())
				polyCollider.enabled = false;
			formationTimer = invisableFormationLeaderHowLongToFlyInFormationFromIntro;
		}
	}

	/// <summary>
	/// The AI gets its given level. The player reads the key planeTypeName + stat, so "Bristol" and
	/// "Engine" give "BristolEngine". With the bonus unlocked, the player takes the higher of that
	/// and the "…Bonus" key. The result is clamped to 0..19.
	/// </summary>
	int StatLevel(string stat, int aiLevel) {
		int level = aiLevel;
		if (isPlayer) {
			level = SecurePlayerPrefs.GetInt(planeTypeName + stat);
			if (SecurePlayerPrefs.GetInt(planeTypeName + "BonusUnlocked") == 1)
				level = Mathf.Max(level, SecurePlayerPrefs.GetInt(planeTypeName + stat + "Bonus"));
		}
		return Mathf.Clamp(level, 0, 19);
	}

	void Update () {
		// A respawn request is handled even when landed or paused, and clears landed.
		if (askPlayerForRespawn) {
			askPlayerForRespawn = false;
			ResetPlaneToCenter();
		}
		// The checks run in order: a landed plane does nothing, a dead one falls as a wreck, a
		// victory plane flies straight, and pause stops the rest. The timers below advance only
		// while unpaused.
		if (landed)
			return;
		if (planeDead) {
			// The wreck spins down until it hits something or is removed.
			transform.Rotate(0, 0, 180 * Time.deltaTime);
			transform.position += Vector3.down * 20 * Time.deltaTime;
			Move();
			return;
		}
		if (keepFlyingForwardForVictory) {
			Move();
			return;
		}
		if (pause)
			return;

		shootTimer += Time.deltaTime;
		rearGunTimer += Time.deltaTime;
		bombTimer += Time.deltaTime;
		UpdateReload();
		UpdateFlip();
		UpdateFormationLeader();

		if (isPlayer && !isAI)
			PlayerFlight();
		else
			AIFlight();
		// The rear gunner runs for the player too, if the bonus turret is on.
		if (addBackSetAITurret && !noAIGunnerForBristol)
			RearGunner();
		Move();
		CheckMissionBubble();
	}

	/// <summary>
	/// Speed 50 covers 200 units per second.
	/// </summary>
	void Move() {
		transform.position += transform.forward * speedOfPlane * speedScale * Time.deltaTime;
	}

	// Tilt (Input.acceleration, landscape) or arrow keys give the climb/dive (x) and bank (y) angles.
	void PlayerFlight() {
		Vector3 acceleration = Input.acceleration;
		if (setOffset) {
			tiltOffset = acceleration;
			setOffset = false;
		}
		// Each axis is the tilt away from the neutral captured by setOffset, times 90 and the
		// saved sensitivity. A 0.2 change at 0.7 sensitivity gives 12.6 degrees per second. Arrow
		// keys add 45, and each axis is clamped to ±60.
		float climb = (tiltOffset.z - acceleration.z) * 90 * ySensitivity * yInvert;
		float bank = (acceleration.y - tiltOffset.y) * 90 * xSensitivity * xInvert;
		if (Input.GetKey(KeyCode.UpArrow)) climb -= 45;
		if (Input.GetKey(KeyCode.DownArrow)) climb += 45;
		if (Input.GetKey(KeyCode.LeftArrow)) bank -= 45;
		if (Input.GetKey(KeyCode.RightArrow)) bank += 45;
		gyro = new Vector3(Mathf.Clamp(climb, -60, 60), Mathf.Clamp(bank, -60, 60), 0);

		// Half health gives damage 0.5, so the rates are scaled by Lerp(1, 0.6, 0.5) = 0.8.
		float damage = 1 - health / orgHealth;
		float pitch = gyro.x * Mathf.Lerp(1, playerTurnDampaningDamageHeight, damage);
		float turn = gyro.y * Mathf.Lerp(1, playerTurnDampaningDamageTurn, damage);
		// Steady bombing ignores input and eases the nose back to the level heading.
		if (bombingKeepPlaneSteady) {
			pitch = turn = 0;
			Vector3 level = new Vector3(transform.forward.x, 0, transform.forward.z);
			if (level != Vector3.zero)
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(level), Time.deltaTime * 2);
		}
		// Above maxHeight the pitch is forced to at most -20, which noses the plane down.
		if (transform.position.y > maxHeight)
			pitch = Mathf.Min(pitch, -20);
		transform.Rotate(-pitch * Time.deltaTime, 0, 0);
		// Turning rotates around world up, so the heading changes without adding roll.
		transform.rotation = Quaternion.AngleAxis(turn * Time.deltaTime, Vector3.up) * transform.rotation;

		// Diving speeds the plane up, climbing and braking (unless canBrake is off) slow it down.
		float baseSpeed = OrgSpeedOfPlane;
		if (followBehindTargetFormationFlyingPlayer != null && followBehindTargetFormationFlyingPlayer.GetComponent<PlaneMovement>() != null)
			baseSpeed = followBehindTargetFormationFlyingPlayer.GetComponent<PlaneMovement>().speedOfPlane;
		brakePowerAnimation = Mathf.MoveTowards(brakePowerAnimation, braking ? 1 : 0, Time.deltaTime);
		// The target speed is base × (1 − 0.5·brake − 0.5·forward.y). A vertical dive gives 1.5×
		// and full brake in level flight 0.5×. Only speed above 1.4× the original can break the
		// plane up.
		float targetSpeed = baseSpeed * (1 - 0.5f * (canBrake ? brakePowerAnimation : 0) - 0.5f * transform.forward.y);
		speedOfPlane = Mathf.Lerp(speedOfPlane, targetSpeed, Time.deltaTime);
		if (planeCanBreakUpUnderHighSpeed && speedOfPlane > OrgSpeedOfPlane * 1.4f)
			KillPlane(false, "HighSpeed");
	}

	void AIFlight() {
		Vector3 goal;
		float speed = OrgSpeedOfPlane;
		bool steer = true;
		// Modes are chosen in this order: formation slot, waypoint path, chasing behind a set
		// plane, then hunting targets.
		if (aiFormation && followBehindTargetFormationFlyingPlayer != null) {
			Transform slot = followBehindTargetFormationFlyingPlayer.transform;
			goal = slot.position;
			// Within 30 units of its slot, the plane matches the leader's speed, eases onto the
			// slot and skips everything below.
			if (Vector3.Distance(transform.position, slot.position) < 30) {
				PlaneMovement leader = slot.root.GetComponent<PlaneMovement>();
				speedOfPlane = leader != null ? leader.speedOfPlane : OrgSpeedOfPlane;
				transform.position = Vector3.Lerp(transform.position, slot.position, Time.deltaTime);
				transform.rotation = Quaternion.Slerp(transform.rotation, slot.rotation, Time.deltaTime * 2);
				return;
			}
			speed *= 1.5f;
		}
		else if (aiFollowMode) {
			goal = aiTargetPositionFollow;
			if (Vector3.Distance(transform.position, goal) < 40)
				NextWaypoint();
		}
		else if (backSeatGunnerTarget != null || followBehindTargetFormationFlyingPlayer != null) {
			// Sits behind the plane it chases, speeding up to catch it.
			Transform chased = (backSeatGunnerTarget != null ? backSeatGunnerTarget : followBehindTargetFormationFlyingPlayer).transform;
			targetPlane = targetCurrent = chased;
			goal = chased.position - chased.forward * 30;
			if (followBehindTargetFormationFlyingBackSeatBoost && Vector3.Distance(transform.position, goal) > 60)
				speed *= 1.5f;
			AIShoot();
		}
		else {
			if (targetPlane == null || !planeManager.isThisPlaneStillAlive(true, targetPlane.gameObject))
				FindNewTarget();
			// Without a target it heads for the mission origin; with one it aims at the target's
			// InFrontOfPlayerTarget point if present.
			goal = targetPlane == null ? planeManager.orgOfMission : targetFrontOfPlane != null ? targetFrontOfPlane.position : targetPlane.position;
			// At difficulty 0 or less a hunting plane never turns, even when the overrides below
			// change the goal.
			steer = AIDifficulty > 0;
			AIShoot();
		}

		// Each override below replaces the goal, so the last one that applies wins: dodge,
		// avoidance, ground ahead below, leaving the AI radius, then the height limit.
		if (dodgeTimer > 0) {
			dodgeTimer -= Time.deltaTime;
			goal = transform.position + dodgeDirection;
		}
		if (avoidObject != null)
			goal = transform.position + (transform.position - avoidObject.transform.position) + transform.forward * 20;
		RaycastHit ground;
		// The ground ray ignores other planes and makes the plane climb forward.
		if (Cast(transform.position, Vector3.down, groundDistanceLimitOrg, out ground) && ground.transform.root.GetComponent<PlaneMovement>() == null)
			goal = transform.position + transform.forward * 50 + Vector3.up * 50;
		if (missionBubble != null && Vector3.Distance(transform.position, planeManager.orgOfMission) > missionBubble.missionRadiusAI)
			goal = planeManager.orgOfMission;
		if (transform.position.y > maxHeight || (missionBubble != null && transform.position.y > missionBubble.missionAIHeightLimit))
			goal.y = transform.position.y - 100;

		if (steer && goal != transform.position) {
			// Path planes turn at aiTurnSpeed; others scale it by 0.3 + difficulty/10, so 1.5 at
			// difficulty 5 gives 1.2.
			float turnRate = aiTurnSpeed * (aiFollowMode ? 1 : 0.3f + AIDifficulty / 10);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(goal - transform.position), turnRate * Time.deltaTime);
		}
		speedOfPlane = Mathf.Lerp(speedOfPlane, speed, Time.deltaTime);
	}

	void NextWaypoint() {
		aifollowIndex++;
		// The new index is reported before the end check. With three waypoints, index 3 is null,
		// which ends the path.
		gamePlayManager.SetOnPathCheckPointNum(aifollowIndex);
		if (aifollowIndex >= followTargetsList.Length || followTargetsList[aifollowIndex] == null) {
			GameObject.Find("AppManager").SendMessage("FlyingEnemyFinishPath", SendMessageOptions.DontRequireReceiver);
			// A non-looping plane leaves follow mode, and next frame AIFlight picks another
			// branch.
			if (!aiFollowModeLoop) {
				aiFollowMode = false;
				return;
			}
			aifollowIndex = 0;
		}
		targetCurrent = followTargetsList[aifollowIndex];
		aiTargetPositionFollow = targetCurrent.position;
	}

	void FindNewTarget() {
		GameObject target;
		// Enemies prefer follow objects when their spawn asks for it and any remain; the player's
		// side prefers special planes.
		if (isEnemy)
			target = spawnType != null && spawnType.attackFollowObjects && planeManager.AreThereAnyFollowPlanesLeft() ? planeManager.GetNewFollow() : planeManager.GetNewTarget(false);
		else
			target = planeManager.AreThereAnySpeicalPlanesLeft() ? planeManager.GetNewSpecial() : planeManager.GetNewTarget(true);
		// Getting back the PlaneManager itself or this plane means no target.
		if (target == planeManager.gameObject || target == gameObject)
			target = null;
		targetPlane = targetCurrent = target == null ? null : target.transform;
		targetFrontOfPlane = target == null ? null : target.transform.Find("InFrontOfPlayerTarget");
	}

	void AIShoot() {
		if (shootMode != 1 || AIDifficulty <= 0 || targetPlane == null || shootTimer < AIShootRate)
			return;
		Vector3 toTarget = targetPlane.position - transform.position;
		// The AI fires only within 400 units and a 10° cone; the timer resets only on a shot.
		if (toTarget.magnitude < 400 && Vector3.Angle(transform.forward, toTarget) < 10) {
			shootTimer = 0;
			ShootGun();
		}
	}

	void RearGunner() {
		// The rear gunner uses twice the AI interval and shoots at the closest plane of the other
		// side within 300 units and 70° of straight back.
		if (rearGunTimer < AIShootRate * 2 || turnOffGun)
			return;
		GameObject enemy = planeManager.GetClosestPlaneTarget(!isEnemy, gameObject);
		if (enemy == null)
			return;
		Vector3 toEnemy = enemy.transform.position - transform.position;
		if (toEnemy.magnitude < 300 && Vector3.Angle(-transform.forward, toEnemy) < 70) {
			rearGunTimer = 0;
			FireBullet(transform.position, toEnemy.normalized + Noise());
		}
	}

	void UpdateFormationLeader() {
		if (formationTimer <= 0)
			return;
		formationTimer -= Time.deltaTime;
		// formationTimer runs down once; after it reaches 0, the early return keeps BreakFormation
		// from being sent again.
		if (formationTimer > 0)
			return;
		foreach (GameObject follower in invisableFollowerPlanes) {
			if (follower != null)
				follower.SendMessage("BreakFormation");
		}
	}

	void BreakFormation() {
		aiFormation = false;
		aiFollowMode = false;
	}

	public void AvoidCPU(GameObject objectToAvoid) {
		// A plane flown by the player ignores avoidance requests.
		if (!isPlayer || isAI)
			avoidObject = objectToAvoid;
	}

	public void CancelAvoid() {
		avoidObject = null;
	}

	void CheckMissionBubble() {
		if (!isPlayer || missionBubble == null)
			return;
		bool outside = Vector3.Distance(transform.position, planeManager.orgOfMission) > missionBubble.missionRadius;
		// Only a change is reported, so crossing the edge outward calls SetOutOfBounds once.
		if (outside == outOfBounds)
			return;
		outOfBounds = outside;
		gamePlayManager.SetOutOfBounds(outside);
		if (arrow != null)
			arrow.GetComponent<ArrowDirectToTarget>().setOutOfBounds(outside);
	}

	// Rolls 360 degrees to evade, or 180 to come back upright when upside down.
	public void Flip(string direction) {
		if (typeOfCurrentFlip != 0 || planeDead)
			return;
		// Any direction but "LEFT" rolls right; a flip already running or a dead plane is ignored.
		typeOfCurrentFlip = direction == "LEFT" ? 1 : 2;
		flipAngle = isPlaneUpSideDown() ? 180 : 360;
	}

	void UpdateFlip() {
		if (typeOfCurrentFlip == 0)
			return;
		// The roll runs at 360° per second, and the last step is trimmed so the total is exact:
		// 10° left at dt 0.05 gives a step of 10.
		float step = Mathf.Min(flipAngle, 360 * Time.deltaTime);
		transform.Rotate(0, 0, typeOfCurrentFlip == 1 ? step : -step);
		flipAngle -= step;
		if (flipAngle <= 0)
			typeOfCurrentFlip = 0;
	}

	public bool isPlaneUpSideDown() {
		return transform.up.y < 0;
	}

	void BrakePlane(bool brake) {
		braking = brake;
	}

	void SwitchShootFowardPosCamera(bool lookingAround) {
		shootFromCamera = lookingAround;
	}

	public void ResetPlaneToCenter() {
		transform.position = planeManager.orgOfMission;
		transform.rotation = Quaternion.identity;
		speedOfPlane = OrgSpeedOfPlane;
		landed = false;
	}

	public void isPaused(bool paused) {
		// During a victory cutscene the plane stays paused.
		pause = paused || victoryCutScenePlay;
	}

	void GoToCutSceneMode() {
		pause = true;
		turnOffGun = victoryCutScenePlay;
		HidePlayer(true);
	}

	public void HideAI(bool show) {
		// An invisible leader stays hidden even when asked to show; the player is not affected.
		if (!isPlayer)
			SetVisible(show && !isInvisableFormationLeader);
	}

	public void HidePlayer(bool hide) {
		SetVisible(!hide);
	}

	void SetVisible(bool visible) {
		foreach (Renderer planeRenderer in GetComponentsInChildren<Renderer>())
			planeRenderer.enabled = visible;
	}

	// Guns

	public void ShootGun() {
		if (planeDead || turnOffGun || reloadingGun)
			return;
		// An empty clip starts a reload instead of firing; a shot that empties the clip starts it
		// too.
		if (bulletCountClip <= 0) {
			OutOfAmmo(true);
			return;
		}
		bulletCountClip--;
		bulletsShot++;
		Transform gun = shootMode == 4 ? transform.Find("BackSeatCamera") : transform;
		// While looking around, the shot follows the main camera's view.
		Vector3 direction = shootFromCamera && Camera.main != null ? Camera.main.transform.forward : gun.forward;
		if (FireBullet(gun.position, direction + Noise()))
			bulletsHit++;
		if (isPlayer && !disableShowingHUD) {
			if (bulletDisplay != null)
				bulletDisplay.BulletShot(bulletCountClip);
			if (shootButton != null)
				shootButton.emplyPartOfGunAnimation((float)bulletCountClip / bulletCountTotalClip);
		}
		if (bulletCountClip <= 0)
			OutOfAmmo(true);
	}

	Vector3 Noise() {
		// Each axis shifts up to ±randomNoiseAmount around a unit direction.
		return new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * randomNoiseAmount;
	}

	bool FireBullet(Vector3 origin, Vector3 direction) {
		RaycastHit hit;
		if (!Cast(origin, direction, 1000, out hit))
			return false;
		// Plane hitboxes are named PolyShootCollider, and their PlaneMovement sits two levels up.
		// A true result counts toward accuracy.
		if (hit.collider.name == "PolyShootCollider") {
			hit.collider.transform.parent.parent.GetComponent<PlaneMovement>().Hit(gameObject, powerOfPlaneBullets, typeOfBullets);
			return true;
		}
		EnemyBuilding building = hit.collider.GetComponent<EnemyBuilding>();
		if (building == null)
			return false;
		building.Spark(hit);
		building.Hit(gameObject, powerOfPlaneBullets, typeOfBullets);
		return true;
	}

	// The nearest solid collider along the ray that is not part of this plane.
	bool Cast(Vector3 origin, Vector3 direction, float distance, out RaycastHit nearest) {
		nearest = new RaycastHit();
		bool found = false;
		foreach (RaycastHit hit in Physics.RaycastAll(origin, direction, distance)) {
			// RaycastAll results are unordered, so the closest remaining hit is kept; triggers and
			// this plane's own parts are skipped.
			if (hit.collider.isTrigger || hit.collider.transform.IsChildOf(transform) || (found && hit.distance >= nearest.distance))
				continue;
			nearest = hit;
			found = true;
		}
		return found;
	}

	public void OutOfAmmo(bool outOfAmmo) {
		// A reload starts once and is not restarted while running or when dead.
		if (!outOfAmmo || reloadingGun || planeDead)
			return;
		reloadingGun = true;
		reloadTimer = reloadTime;
		if (isPlayer && shootButton != null)
			shootButton.reloadGunAnimation();
	}

	void UpdateReload() {
		// The timer counts down only while reloading; after 2 s the clip refills.
		if (!reloadingGun || (reloadTimer -= Time.deltaTime) > 0)
			return;
		reloadingGun = false;
		bulletCountClip = bulletCountTotalClip;
		if (isPlayer && bulletDisplay != null)
			bulletDisplay.BulletShot(bulletCountClip);
	}

	public int GetTotalBulletsShot() {
		return bulletsShot;
	}

	public float GetMissionAccuracyStat() {
		// 12 hits from 30 shots give 0.4; no shots give 0.
		return bulletsShot == 0 ? 0 : (float)bulletsHit / bulletsShot;
	}

	// Bombs

	public void ShootBomb() {
		// At most one bomb per second, and none while upside down.
		if (!bombingAllowed || planeDead || bombTimer < bombRate || isPlaneUpSideDown())
			return;
		bombTimer = 0;
		Transform spawn = transform.Find("CameraLocPBomb/BombSpawnLocation");
		GameObject bomb = Instantiate(Resources.Load("3DGame/Bomb"), spawn.position, transform.rotation) as GameObject;
		bomb.GetComponent<BombMovement>().planeThatDropped = this;
		// The bomb starts with the plane's own speed along its heading.
		bomb.GetComponent<BombMovement>().velocity = transform.forward * speedOfPlane * speedScale;
		bombsDropped++;
	}

	public int GetNumBombsDropped() {
		return bombsDropped;
	}

	public float GetBombAccuracy() {
		return bombsDropped == 0 ? 0 : (float)bombsHit / bombsDropped;
	}

	public void IncreaseAmountOfEnemiesBombed() {
		enemiesBombed++;
	}

	public int GetNumEnemiesBombed() {
		return enemiesBombed;
	}

	// Health

	public void Hit(GameObject objectThatShot) {
		Hit(objectThatShot, 1, "regular");
	}

	public void Hit(GameObject objectThatShot, float powerOfBullet, string typeOfBullet) {
		if (cantBeShot || isInvincible || planeDead)
			return;
		PlaneMovement shooter = objectThatShot.GetComponent<PlaneMovement>();
		// The same side can't hurt itself: the player and allies both have isEnemy false.
		if (shooter != null && shooter.isEnemy == isEnemy)
			return;
		// Damage falls off linearly with distance: at 400 units 60% lands, and at 1000 or more
		// none does.
		health -= powerOfBullet * Mathf.Clamp01(1 - Vector3.Distance(transform.position, objectThatShot.transform.position) / 1000);
		// The chance to dodge is difficulty/10, so 5 gives 50%.
		if (!isPlayer && dodgeTimer <= 0 && Random.value * 10 < AIDifficulty) {
			dodgeTimer = dodgeModeCountDownOrg;
			dodgeDirection = transform.forward * 50 + new Vector3(Random.Range(-50f, 50f), Random.Range(-20f, 20f), Random.Range(-50f, 50f));
			if (Random.value < AIChanceOfAerobatics)
				Flip(Random.value < 0.5f ? "LEFT" : "RIGHT");
		}
		if (health < orgHealth * 0.3f)
			DamageSmoke(true);
		if (health <= 0)
			Die(objectThatShot, "You Were Shot Down");
	}

	/// <summary>
	/// Removes the plane from the manager. An enemy killed by the player credits the kill, the ace
	/// and 10 mission money. The player fails the mission; other wrecks are removed after 5 s.
	/// </summary>
	void Die(GameObject killer, string failMessage) {
		planeDead = true;
		health = 0;
		typeOfCurrentFlip = 0;
		planeManager.RemoveFromList(gameObject, isEnemy);
		if (isEnemy) {
			planeManager.SetLastEnemyPlaneKilled(gameObject);
			PlaneMovement shooter = killer == null ? null : killer.GetComponent<PlaneMovement>();
			if (shooter != null && shooter.isPlayer) {
				shooter.IncreaseAmountOfEnemiesKilled();
				if (isAce)
					shooter.acesKilled++;
				gamePlayManager.AddMissionMoney(10);
			}
		}
		if (isPlayer) {
			gamePlayManager.SetMissionFailMessage(failMessage);
			gamePlayManager.MissionFailed(false);
		}
		else {
			// The wreck stays for the kill-cam.
			Destroy(gameObject, 5);
		}
	}

	public void KillPlane(bool crashedIntoObject, string objectHit) {
		// During a victory flight that ends on impact, a crash only stops the flight.
		if (keepFlyingForwardForVictory && endFlyingForwardForVictoryIfPlayerHitsObject) {
			keepFlyingForwardForVictory = false;
			return;
		}
		if (planeDead || isInvincible)
			return;
		// Crashing into an object sets landed, which freezes Update; otherwise the wreck keeps
		// falling.
		landed = crashedIntoObject;
		Die(null, "You Crashed");
	}

	void crashedOnGround(bool isWater) {
		// A wreck reaching the ground just comes to rest; a planned crash landing survives once
		// and tells AppManager.
		if (planeDead) {
			landed = true;
			return;
		}
		if (crashLanding) {
			crashLanding = false;
			landed = true;
			GameObject.Find("AppManager").SendMessage("PlaneHasSurvivedCrash");
			return;
		}
		KillPlane(true, isWater ? "water" : "ground");
	}

	void PlaneCollidedWithOtherPlane() {
		KillPlane(false, "plane");
	}

	public void TurnInvincible() {
		isInvincible = true;
	}

	public void DamageSmoke(bool smoking) {
		Transform smoke = transform.Find("Poly/DamageSmoke");
		if (smoke != null)
			smoke.gameObject.SetActive(smoking);
	}

	public void UseHealthKit() {
		// Needs the app's health kit and works once per plane, restoring full health.
		if (!appManager.healthKit || healthKitUsed || planeDead)
			return;
		healthKitUsed = true;
		health = orgHealth;
		DamageSmoke(false);
	}

	// Results and medals

	public string GetStatsAsString() {
		return planeTypeName + " health:" + orgHealth + " speed:" + OrgSpeedOfPlane + " damage:" + powerOfPlaneBullets + " rate:" + shootRate + " spread:" + randomNoiseAmount;
	}

	public float GetMissionHealthStat() {
		// 30 of 120 health gives 0.25.
		return Mathf.Clamp01(health / orgHealth);
	}

	public float GetMissionEnemyKilledStat() {
		return enemiesKilled;
	}

	public int GetNumAcesKilled() {
		return acesKilled;
	}

	public int GetNumMultikillsThisMission() {
		return multikills;
	}

	public bool DidNotLoseAllies() {
		return planeManager.DidNotLoseAllies();
	}

	public void IncreaseAmountOfEnemiesKilled() {
		enemiesKilled++;
		// Kills less than 5 s apart count as multikills: kills at 10 s and 13 s give one, and
		// another at 17.5 s gives a second.
		if (Time.time - lastKillTime < 5)
			multikills++;
		lastKillTime = Time.time;
	}
}
