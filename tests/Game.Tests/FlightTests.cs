/*
 * Drives flight missions frame by frame through the test engine. Each test builds or launches a
 * level through FlightScene and presses keys, touches, UI button handlers or sends messages. It
 * then advances time with Engine.Frame, RunSeconds or FlightScene.Until and checks plane, camera,
 * HUD and SecurePlayerPrefs state. Most tests go through Fly, which launches mission 5 via Spawn
 * with the player at 300 m and then runs one frame. The pause test calls Spawn directly so it can
 * act before that frame. Most tests end by asserting Engine.Errors is empty, so any error logged
 * during the flight fails them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J31-J35: flying a mission
public class FlightTests : EngineTest
{
	[Fact]
	public void PlayerFliesForwardAndShootsDownThePlaneAhead()
	{
		// Builds mission 5's scene directly, without Launch, with the player at the origin and one
		// AI plane 120 m straight ahead on the same heading.
		FlightScene.Build(5);
		PlaneMovement player = FlightScene.Player(Vector3.zero, Quaternion.identity);
		PlaneMovement enemy = FlightScene.Plane("planeAI", new Vector3(0, 0, 120), Quaternion.identity);
		// The planes list is filled explicitly here, and after one frame the enemy is expected in
		// EnemyPlanes.
		enemy.AIDifficulty = 0;
		FlightScene.Planes.PopulateListOfPlanes();
		Engine.Frame();
		Assert.Contains(enemy.gameObject, FlightScene.Planes.EnemyPlanes);

		// M is held for up to 1000 frames, stopping as soon as the enemy dies; the assertion below
		// fails if it never did.
		Input.SetKey(KeyCode.M, true);
		for (int i = 0; i < 1000 && !enemy.planeDead; i++) Engine.Frame();

		Assert.True(enemy.planeDead);
		// The player has moved more than 100 m north, and the camera still sits within 10 m of the
		// player's follow object.
		Assert.True(player.transform.position.z > 100);
		Assert.True(Vector3.Distance(Camera.main.transform.position, player.cameraFollowObject.transform.position) < 10);
		// A kill removes the plane from EnemyPlanes, leaves none, records it as the last kill,
		// counts one kill and pays 10 coins; more than one clip's worth of bullets was fired on
		// the way.
		Assert.DoesNotContain(enemy.gameObject, FlightScene.Planes.EnemyPlanes);
		Assert.False(FlightScene.Planes.AreThereAnyPlanesLeft(false));
		Assert.Same(enemy.gameObject, FlightScene.Planes.LastEnemyPlaneKilled);
		Assert.Equal(1, player.GetMissionEnemyKilledStat());
		Assert.True(player.GetTotalBulletsShot() > player.bulletCountTotalClip);
		Assert.Equal(10, FlightScene.GamePlay.moneyEarnedDuringMission);
		Assert.Empty(Engine.Errors);
	}

	// mission 5's level with the player at 300 m heading north, its two enemies far behind unless placed
	static PlaneMovement Fly(Action level = null, params Vector3[] enemies)
	{
		PlaneMovement player = Spawn(level, enemies);
		Engine.Frame();
		return player;
	}

	// the same, returned before the spawned planes start
	static PlaneMovement Spawn(Action level, params Vector3[] enemies)
	{
		return FlightScene.Launch(5, () =>
		{
			// With no enemies given, the two defaults sit 3000 m south of the player, 50 m apart.
			// The level callback runs after the points are placed, so it can find and change the
			// spawn points.
			FlightScene.Points(5, new Vector3(0, 300, 0), enemies.Length > 0 ? enemies : new[] { new Vector3(0, 300, -3000), new Vector3(50, 300, -3000) });
			if (level != null) level();
		});
	}

	/// <summary>
	/// Used both for objects that must exist and, with Assert.Null, for components that must be
	/// absent from an existing object.
	/// </summary>
	static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void J31_KeysAndTiltSteerKeysAndSwipesRollTheBrakeSlowsAndFreeLookOrbits()
	{
		// Set before the launch: X inverted, both sensitivities at 0.6 and a desktop platform.
		SecurePlayerPrefs.SetInt("controlsXInvert", -1);
		SecurePlayerPrefs.SetFloat("controlsXSensitivity", 0.6f);
		SecurePlayerPrefs.SetFloat("controlsYSensitivity", 0.6f);
		Engine.Platform = RuntimePlatform.LinuxPlayer;
		PlaneMovement player = Fly();
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.RunSeconds(1);
		Input.SetKey(KeyCode.RightArrow, false);
		// One second of right arrow should yaw the plane 40 to 46 degrees from north.
		Assert.InRange(player.transform.eulerAngles.y, 40, 46);
		Input.acceleration = new Vector3(0, 0.5f, 0);
		Engine.Frame();
		// A tilt of 0.5 on y is expected to give gyro.y = -0.5 × 90 × 0.6 = -27 to three decimals.
		// Setting setOffset then zeroes the gyro on the next frame.
		Assert.Equal(-0.5f * 90 * 0.6f, player.gyro.y, 3);
		player.setOffset = true;
		Engine.Frame();
		Assert.Equal(Vector3.zero, player.gyro);

		// Z starts flip type 1, which finishes within 1.1 s and leaves the plane upright.
		Input.SetKey(KeyCode.Z, true);
		Engine.Frame();
		Input.SetKey(KeyCode.Z, false);
		Assert.Equal(1, player.typeOfCurrentFlip);
		Engine.RunSeconds(1.1f);
		Assert.Equal(0, player.typeOfCurrentFlip);
		Assert.False(player.isPlaneUpSideDown());
		// A touch at x 400, then at x 900 at the same height, then no touches, forms a horizontal
		// swipe that starts flip type 2.
		foreach (float x in new[] { 400f, 900f, -1 })
		{
			Input.SetTouches(x < 0 ? new Touch[0] : new[] { new Touch { position = new Vector2(x, 300) } });
			Engine.Frame();
		}
		Assert.Equal(2, player.typeOfCurrentFlip);
		Engine.RunSeconds(1.1f);

		// Holding the brake for a second drives brakePowerAnimation to 0.9–1 and cuts speed by
		// more than 10%. After a second released, the animation is back to 0.
		float speed = player.speedOfPlane;
		BrakeButton brake = Find<BrakeButton>("BrakeButton");
		brake.ButtonDown();
		Engine.RunSeconds(1);
		Assert.InRange(player.brakePowerAnimation, 0.9f, 1);
		Assert.True(player.speedOfPlane < speed * 0.9f);
		brake.ButtonUp();
		Engine.RunSeconds(1);
		Assert.Equal(0, player.brakePowerAnimation);
		// With canBrake false, half a second of V must not lower the speed.
		player.canBrake = false;
		speed = player.speedOfPlane;
		Input.SetKey(KeyCode.V, true);
		Engine.RunSeconds(0.5f);
		Input.SetKey(KeyCode.V, false);
		Assert.True(player.speedOfPlane >= speed);

		// Holding look-around with Mouse X at 1 for 1.5 s turns the camera more than 90° off the
		// plane's heading and fades the main crosshair below 0.1 alpha. Releasing swings the
		// camera back within 5° and restores the crosshair.
		Transform cam = Camera.main.transform;
		Material crosshair = FlightScene.GamePlay.mainShootCrossHair.GetComponent<SpriteRenderer>().material;
		LookAroundButtonReference look = Find<LookAroundButtonReference>("LookAroundButton");
		look.LocalButtonDown();
		Input.SetAxis("Mouse X", 1);
		Engine.RunSeconds(1.5f);
		Assert.True(Quaternion.Angle(cam.rotation, player.transform.rotation) > 90);
		Assert.True(crosshair.color.a < 0.1f);
		look.LocalButtonUp();
		Engine.RunSeconds(1.5f);
		Assert.True(Quaternion.Angle(cam.rotation, player.transform.rotation) < 5);
		Assert.True(crosshair.color.a > 0.9f);
		// a long drag up stops at the pitch limit
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 1);
		look.LocalButtonDown();
		Engine.RunSeconds(2);
		// Two seconds of Mouse Y at 1 pins the orbit camera's y at exactly -80.
		Assert.Equal(-80, Find<OrbitCameraPlane>("Main Camera").y);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J32_GunsFireAtTheButtonsRateTheClipEmptiesAndReloadsAndHitsAreWeighedByBulletType()
	{
		// These are assigned by the level callback, which runs inside the launch, so they are set
		// by the time Fly returns.
		EnemyBuilding hangar = null, depot = null;
		GameObject icon = null;
		PlaneMovement player = Fly(() =>
		{
			// a building of no mission in this level: its map icon is hidden
			GameObject bunker = FlightScene.Make("Bunker", null);
			bunker.tag = "TempBuild";
			icon = FlightScene.Make("Icon", bunker.transform, typeof(SpriteRenderer));
			bunker.AddComponent<EnemyBuilding>();
			// Temporary upgrades 1 and 3 are granted for this flight. The hangar is 250 m ahead
			// and weak to incendiary; the depot is 650 m ahead and weak to hardened rounds.
			AppManagerGame.GetInstance().SetTempUpgrade(1);
			AppManagerGame.GetInstance().SetTempUpgrade(3);
			hangar = FlightScene.Building("Hangar", new Vector3(0, 300, 250), new Vector3(40, 40, 10));
			hangar.isWeakToIncendiary = true;
			depot = FlightScene.Building("Depot", new Vector3(0, 300, 650), new Vector3(40, 40, 10));
			depot.isWeakToHardened = true;
		});
		Assert.False(icon.activeSelf);
		// A single E press is expected to leave the hangar at 20 health, which the ratios below
		// take as the starting health.
		Input.SetKey(KeyCode.E, true);
		Engine.Frame();
		Input.SetKey(KeyCode.E, false);
		Assert.Equal(20, hangar.health);
		ShootButton button = Find<ShootButton>("ShootButton");
		BulletDisplayGUI icons = Find<BulletDisplayGUI>("BulletDisplay");
		// Counts the clip icons showing the full-bullet sprite; a full clip shows five.
		Func<int> full = () => icons.bulletImages.Count(b => b.GetComponent<UnityEngine.UI.Image>().sprite == icons.fullBullet);
		button.ButtonDown();
		Engine.RunSeconds(1);
		int shots = player.GetTotalBulletsShot();
		// Shots in one second fall between 0.8/shootRate and 1/shootRate + 1; with a shootRate of
		// 0.1 that is 8 to 11.
		Assert.InRange(shots, 0.8f / button.shootRate, 1 / button.shootRate + 1);
		Assert.Equal(player.bulletCountTotalClip - shots, player.bulletCountClip);
		// Icons track the clip in fifths: for example, 48 of 60 bullets left gives 4 full icons.
		Assert.Equal(Mathf.RoundToInt(player.bulletCountClip * 5f / player.bulletCountTotalClip), full());
		// Health lost per shot on the hangar lands between 0.75 and 1, against 0.3 to 0.5 for the
		// depot later.
		Assert.InRange((20 - hangar.health) / shots, 0.75f, 1);

		// The destroyed hangar compares equal to null. The shot count taken here marks where the
		// depot shots begin.
		FlightScene.Until(() => hangar == null, 5);
		int hangarShots = player.GetTotalBulletsShot();
		Assert.Equal(1, player.GetMissionEnemyKilledStat());
		Assert.Equal(10, FlightScene.GamePlay.moneyEarnedDuringMission);
		// Fire is held until the reload starts. By then exactly 60 bullets have been fired in all,
		// no icon is full, and the reload animator plays Animation_Reload at speed 1.
		FlightScene.Until(() => player.reloadingGun, 10);
		Assert.Equal(60, player.GetTotalBulletsShot());
		Assert.Equal(0, full());
		Animator reload = button.reloadingAnimationObject.GetComponent<Animator>();
		Assert.Equal("Animation_Reload", reload.state);
		Assert.Equal(1, reload.speed);
		// Releasing fire and waiting 2 s finishes the reload and refills all five icons.
		button.ButtonUp();
		Engine.RunSeconds(2);
		Assert.False(player.reloadingGun);
		Assert.Equal(5, full());
		button.ButtonDown();
		Engine.RunSeconds(1);
		// Only shots fired since the hangar fell count against the depot, and overall accuracy
		// stays at 1.
		Assert.InRange((20 - depot.health) / (player.GetTotalBulletsShot() - hangarShots), 0.3f, 0.5f);
		Assert.Equal(1, player.GetMissionAccuracyStat());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J33_BombViewSwitchesTheAimABombDestroysTheBuildingBelowAndTheCountersReachTheResults()
	{
		EnemyBuilding barracks = null;
		PlaneMovement player = Fly(() =>
		{
			// Upgrade 4 is granted. The barracks is a wide, low building near the ground, 375 m
			// ahead.
			AppManagerGame.GetInstance().SetTempUpgrade(4);
			barracks = FlightScene.Building("Barracks", new Vector3(0, 10, 375), new Vector3(80, 20, 80));
		});
		BombViewToggle view = Find<BombViewToggle>("BombViewButton");
		ShootButton button = Find<ShootButton>("ShootButton");
		// With the original mode set to 1, BombMode is expected to switch the shoot button to mode
		// 2, empty the gun clip, put the camera in bomb mode, fade the main crosshair out and the
		// bomb crosshair in.
		view.orginalPlayerWepondMode = 1;
		view.BombMode();
		Engine.RunSeconds(1);
		Assert.True(Find<CameraFollowPlane>("Main Camera").inBombMode);
		Assert.Equal(2, button.playerWepondMode);
		Assert.Equal(0, player.bulletCountClip);
		Assert.True(FlightScene.GamePlay.mainShootCrossHair.GetComponent<SpriteRenderer>().material.color.a < 0.1f);
		Assert.True(player.transform.Find("CameraLocPBomb/BombSpawnLocation/crosshairBomb").GetComponent<SpriteRenderer>().material.color.a > 0.6f);
		// Half a second of fire drops exactly one bomb, which destroys the barracks within 10 s,
		// for one enemy bombed at accuracy 1.
		button.ButtonDown();
		Engine.RunSeconds(0.5f);
		button.ButtonUp();
		Assert.Equal(1, player.GetNumBombsDropped());
		FlightScene.Until(() => barracks == null, 10);
		Assert.Equal(1, player.GetNumEnemiesBombed());
		Assert.Equal(1, player.GetBombAccuracy());
		// A second BombMode call returns the button to mode 1 and the camera to normal.
		view.BombMode();
		Assert.Equal(1, button.playerWepondMode);
		Assert.False(Find<CameraFollowPlane>("Main Camera").inBombMode);

		// Completing the mission is expected to set the MissionComplete6 pref and raise the
		// bombing medal count to 1.
		GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
		FlightScene.Until(() => SecurePlayerPrefs.GetInt("MissionComplete6") == 1, 5);
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MedalBombing_count"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J34_ATurretFlakAndAnEnemyPlaneHitThePlayerTheKitHealsOnceAndDeathFailsTheMission()
	{
		// The first enemy spawn sits 300 m east and 1200 m ahead, turned to face west, so its nose
		// starts about 76° off the player. The second spawn waits 5000 m south.
		PlaneMovement player = Fly(() =>
		{
			AppManagerGame.GetInstance().SetTempUpgrade(6);
			GameObject.Find("Mission5AISpawn0").transform.rotation = Quaternion.Euler(0, -90, 0);
		}, new Vector3(300, 300, 1200), new Vector3(0, 300, -5000));
		PlaneMovement enemy = GameObject.FindGameObjectsWithTag("planeAI")[0].GetComponent<PlaneMovement>();
		Func<float> aim = () => Vector3.Angle(enemy.transform.forward, player.transform.position - enemy.transform.position);
		Assert.True(aim() > 60);
		// A turret below wounds the player before the enemy has fired a shot, so the damage comes
		// from the turret alone; one D press then restores full health.
		FlightScene.Below("Turret", 300);
		FlightScene.Until(() => player.health < player.orgHealth, 5);
		Assert.Equal(0, enemy.GetTotalBulletsShot());
		Input.SetKey(KeyCode.D, true);
		Engine.Frame();
		Input.SetKey(KeyCode.D, false);
		Assert.Equal(player.orgHealth, player.health);

		// Later the enemy has turned to within 10° of the player and fires.
		FlightScene.Until(() => enemy.GetTotalBulletsShot() > 0, 10);
		Assert.True(aim() < 10);
		FlightScene.Below("FlackGun", 0);
		float before = 0;
		// The lambda overwrites before with the current health on each frame without a burst. This
		// leaves before as the health just before the first FlackBurst appears, and the drop must
		// exceed 0.9.
		FlightScene.Until(() => { bool burst = GameObject.Find("FlackBurst(Clone)") != null; if (!burst) before = player.health; return burst; }, 15);
		Assert.True(before - player.health > 0.9f);
		// Once the enemy has scored a hit, a second D press does not raise health again.
		FlightScene.Until(() => enemy.GetMissionAccuracyStat() > 0, 10);
		float health = player.health;
		Input.SetKey(KeyCode.D, true);
		Engine.Frame();
		Input.SetKey(KeyCode.D, false);
		Assert.True(player.health <= health);

		// Three turrets at 150, 300 and 450, raised to level 5, shoot the player down. The failure
		// text names the cause, and 5.1 s later the game pauses on the failed screen with the
		// money store canvas enabled.
		for (int i = 1; i <= 3; i++) FlightScene.Below("Turret", 150 * i).transform.Find("Turret").GetComponent<Turret>().levelOfTurret = 5;
		FlightScene.Until(() => player.planeDead, 10);
		Assert.Equal("You Were Shot Down", GameObject.Find("MissionFailedScreen/DontGoDown/Text").GetComponent<UnityEngine.UI.Text>().text);
		Engine.RunSeconds(5.1f);
		Assert.True(FlightScene.GamePlay.pause);
		Assert.Equal("Animation_MissionFailed", Find<Animator>("MissionFailedScreen").state);
		Assert.True(Find<Canvas>("MoneyStoreGUI").enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J34_AFlakShellBurstsOnceAndATurretsBaseKeepsItsTilt()
	{
		Fly();
		// Takes the burst prefab from the FlackGun resource and spawns one 3000 m south.
		GameObject shell = ((GameObject)Resources.Load("3DGame/FlackGun")).GetComponent<FireFlackAtPlayer>().flackExplosion;
		UnityEngine.Object.Instantiate(shell, new Vector3(0, 0, -3000), Quaternion.identity);
		// A base tilted to (10, 0, 5) with BaseOfTurretNoRotate must keep that tilt to within 0.01
		// after 10 s, while exactly one burst object exists.
		Transform stand = FlightScene.Make("TurretBase", null).transform;
		stand.eulerAngles = new Vector3(10, 0, 5);
		stand.gameObject.AddComponent<BaseOfTurretNoRotate>();
		Engine.RunSeconds(10);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "FlackBurst(Clone)");
		Assert.True(Vector3.Distance(new Vector3(10, 0, 5), stand.eulerAngles) < 0.01f);
	}

	[Fact]
	public void J35_EachEnemyCountsOnceAndTheClosestTargetIsNeitherInvincibleNorDead()
	{
		PlaneMovement player = Fly();
		PlaneManager planes = FlightScene.Planes;
		// The barn is added both as an enemy and as a special. The HUD counter then reads 3: the
		// two default planes plus the barn, counted once.
		EnemyBuilding barn = FlightScene.Building("Barn", new Vector3(0, 300, 900), Vector3.one);
		planes.AddNewEnemy(barn.gameObject);
		planes.AddNewSpecial(barn.gameObject);
		Engine.Frame();
		Assert.Equal("3", Find<UnityEngine.UI.Text>("EnemyUI/Text").text);
		// Two nearer sheds, at 100 and 150 m, are made invincible and added, so the closest target
		// stays the barn at 900 m.
		EnemyBuilding[] sheds = { FlightScene.Building("Shed", new Vector3(0, 300, 100), Vector3.one), FlightScene.Building("Shed", new Vector3(0, 300, 150), Vector3.one) };
		foreach (EnemyBuilding shed in sheds)
		{
			shed.isInvincible = true;
			planes.AddEnemy(shed.gameObject);
		}
		Assert.Same(barn.gameObject, planes.GetClosestPlaneTarget(true, player.gameObject));
	}

	[Fact]
	public void J35_AMissionEndingWithThePlayerGoneFailsIt()
	{
		// The player is destroyed before MissionComplete, and 5.1 s later the failed animation
		// plays.
		UnityEngine.Object.Destroy(Fly().gameObject);
		Engine.Frame();
		GameObject.Find("GamePlayManager").SendMessage("MissionComplete");
		Engine.RunSeconds(5.1f);
		Assert.Equal("Animation_MissionFailed", Find<Animator>("MissionFailedScreen").state);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J35_PauseAndResumeReachEveryObjectAndTheLastKillGoesThroughTheKillCamToTheResults()
	{
		// Spawn is used so the damage pref is set inside the level and both enemies, 80 m and 200
		// m ahead, get AIDifficulty 0 before their first frame.
		PlaneMovement player = Spawn(() => SecurePlayerPrefs.SetInt("BE2CWepondDamage", 19), new Vector3(0, 300, 80), new Vector3(0, 300, 200));
		PlaneMovement[] enemies = FlightScene.Planes.EnemyPlanes.Select(e => e.GetComponent<PlaneMovement>()).ToArray();
		foreach (PlaneMovement enemy in enemies) enemy.AIDifficulty = 0;
		Engine.Frame();
		TimerForHUD clock = Find<TimerForHUD>("TimeGUI");
		// Over 100 paused frames, the time scale, the player's position and the HUD timer stay
		// put, and pause reaches the player, both enemies, the shoot button and the orbit camera.
		// After 100 resumed frames the timer has moved on by more than a second.
		FlightScene.GamePlay.PauseGame(true);
		float time = clock.timer;
		Vector3 at = player.transform.position;
		Engine.Frames(100);
		Assert.True(Time.timeScale < 0.01f);
		Assert.True(GameObject.Find("PauseMenuGUI").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(player.pause && enemies.All(e => e.pause) && Find<ShootButton>("ShootButton").pause && Find<OrbitCameraPlane>("Main Camera").pause);
		Assert.Equal(at, player.transform.position);
		Assert.Equal(time, clock.timer);
		FlightScene.GamePlay.PauseGame(false);
		Engine.Frames(100);
		Assert.True(Time.timeScale > 0.99f);
		Assert.False(player.pause || enemies.Any(e => e.pause) || Find<ShootButton>("ShootButton").pause);
		Assert.True(clock.timer > time + 1);

		// M is held until the skip-kill-cam canvas shows, by which point both enemies are dead.
		// The kill cam then watches the last kill, the gun is off and the player model is hidden.
		int coins = AppManagerGame.GetInstance().getMoney();
		Input.SetKey(KeyCode.M, true);
		FlightScene.Until(() => Find<Canvas>("CanvasSkipKillCam").enabled, 30);
		Input.SetKey(KeyCode.M, false);
		Assert.True(enemies.All(e => e.planeDead));
		CameraSmoothLookAtPlane lookAt = Find<CameraSmoothLookAtPlane>("Main Camera");
		Assert.True(lookAt.victoryMode && Find<CameraFollowPlane>("Main Camera").victoryCameraMode);
		Assert.Same(FlightScene.Planes.LastEnemyPlaneKilled.transform, lookAt.currentTarget);
		Assert.True(player.turnOffGun && !player.playerMainModel.GetComponent<Renderer>().enabled);
		// Skipping reaches the results page in one frame. It pays 20 coins, 10 for each of the two
		// kills, marks the mission complete and gives 1 to 3 stars.
		Find<UnityEngine.UI.Button>("SkipKillCamButton").onClick.Invoke();
		Engine.Frame();
		Assert.Equal("Animation_ResultScreen", Find<Animator>("ResultsPage").state);
		Assert.Equal(coins + 20, AppManagerGame.GetInstance().getMoney());
		Assert.Equal(1, SecurePlayerPrefs.GetInt("MissionComplete6"));
		Assert.InRange(Find<StarManager>("AppManager").GetStarsForLevel(5), 1, 3);
		Assert.True(FlightScene.GamePlay.pause);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J35_LeavingTheAreaAndDeathFailTheMissionContinueRespawnsThePlayerRestartAndQuitReload()
	{
		// Same as Fly but at 600 m, with a MissionBubble and upgrade 4; the out-of-bounds
		// countdown is expected within 5 s.
		PlaneMovement player = FlightScene.Launch(5, () =>
		{
			FlightScene.Points(5, new Vector3(0, 600, 0), new Vector3(0, 600, -3000), new Vector3(50, 600, -3000));
			FlightScene.Make("MissionBubble", null, typeof(SetMissionBubbleSize));
			AppManagerGame.GetInstance().SetTempUpgrade(4);
		});
		Engine.Frame();
		GamePlayManager play = FlightScene.GamePlay;
		ShootButton button = Find<ShootButton>("ShootButton");
		// Bomb mode is switched on now so that the later drop is a bomb.
		Find<BombViewToggle>("BombViewButton").orginalPlayerWepondMode = 1;
		Find<BombViewToggle>("BombViewButton").BombMode();
		UnityEngine.UI.Text failure = GameObject.Find("MissionFailedScreen/DontGoDown/Text").GetComponent<UnityEngine.UI.Text>();
		FlightScene.Until(() => play.outOfBoundsCountDown, 5);
		Engine.Frame();
		// The countdown starts at 25. After 24.9 s the failure text is still empty, and within the
		// next second it reads LEFT MISSION AREA.
		Assert.Equal("Get Back to the Battle! 25", Find<UnityEngine.UI.Text>("MissionText").text);
		Engine.RunSeconds(24.9f);
		Assert.Equal("", failure.text);
		FlightScene.Until(() => failure.text == "LEFT MISSION AREA", 1);
		FlightScene.Until(() => play.pause, 6);
		// Continuing after leaving the area keeps the same plane.
		play.ResumeGameFromGameOver();
		Engine.Frame();
		Assert.False(play.pause);
		Assert.Same(player, FlightScene.PlayerPlane);

		// hit by the turrets, the player drops a bomb on a depot below and is shot down before it lands
		for (int i = 1; i <= 3; i++) FlightScene.Below("Turret", 150 * i).transform.Find("Turret").GetComponent<Turret>().levelOfTurret = 5;
		FlightScene.Until(() => player.health < player.orgHealth, 5);
		// The depot is placed 590 m below and 520 m ahead in the player's own frame, so the bomb
		// can still fall onto it after the player dies.
		EnemyBuilding depot = FlightScene.Building("Depot", player.transform.TransformPoint(new Vector3(0, -590, 520)), new Vector3(100, 20, 200));
		button.ButtonDown();
		Engine.Frame();
		button.ButtonUp();
		FlightScene.Until(() => player.planeDead, 5);
		Assert.Equal("You Were Shot Down", failure.text);
		FlightScene.Until(() => play.pause, 6);
		// The depot outlives the player, and its later destruction is credited to the respawned
		// plane.
		Assert.NotNull(depot);
		play.ResumeGameFromGameOver();
		Engine.Frame();
		PlaneMovement respawned = FlightScene.PlayerPlane;
		// Continuing after death replaces the plane: the old one compares equal to null, and the
		// new one is unpaused, listed as an ally and set as the orbit camera's player.
		Assert.True(player == null && respawned != player && !respawned.pause);
		Assert.Contains(respawned.gameObject, FlightScene.Planes.AllyPlanes);
		Assert.Same(respawned.gameObject, Find<OrbitCameraPlane>("Main Camera").player);
		FlightScene.Until(() => depot == null, 5);
		Assert.Equal(1, respawned.GetNumEnemiesBombed());
		// Toggling bomb view off and on again shows the bomb crosshair on the respawned plane.
		Find<BombViewToggle>("BombViewButton").BombMode();
		Find<BombViewToggle>("BombViewButton").BombMode();
		Engine.RunSeconds(1);
		Assert.True(respawned.transform.Find("CameraLocPBomb/BombSpawnLocation/crosshairBomb").GetComponent<SpriteRenderer>().material.color.a > 0.6f);

		// Restart shows the loading canvas at once. Two frames later the Belgium scene has a new
		// player, two enemies and a time scale of 1. Quitting loads Book and leaves neither
		// Mission5Combat nor a Player object.
		play.RestartLevel();
		Assert.True(Find<Canvas>("LoadingScreenCanvas").enabled);
		Engine.Frames(2);
		Assert.Equal("3DGameBelgium", Application.loadedLevelName);
		Assert.True(FlightScene.PlayerPlane != respawned && FlightScene.Planes.EnemyPlanes.Count == 2);
		Assert.Equal(1, Time.timeScale);
		FlightScene.GamePlay.QuitToMenu();
		Engine.Frames(2);
		Assert.Equal("Book", Application.loadedLevelName);
		Assert.Null(Find<Mission5Combat>("AppManager"));
		Assert.Null(GameObject.Find("Player"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J35_LosingTheAlliesOrLettingAnEnemyEscapeFailsTheMissionAndContinueRespawnsThem()
	{
		// Six places 20 m apart along x, from 0 to 100.
		Func<Vector3[]> row = () => Enumerable.Range(0, 6).Select(i => new Vector3(i * 20, 0, 0)).ToArray();
		FlightScene.Launch(19, () =>
		{
			// Mission 19 puts the player 2500 m north and six enemies 150 m up, 200 m south. Six
			// ground allies head for a waypoint 5000 m north.
			FlightScene.Points(19, new Vector3(0, 300, 2500), row().Select(p => p + new Vector3(0, 150, -200)).ToArray());
			FlightScene.Places(19, "GroundAlly", row());
			FlightScene.Places(19, "GroundWaypoint", new Vector3(0, 0, 5000));
		});
		Engine.Frame();
		GamePlayManager play = FlightScene.GamePlay;
		GameObject[] allies = FlightScene.Planes.FollowPlanes.ToArray();
		GameObject enemy = FlightScene.Planes.EnemyPlanes[0];
		// Four ground allies are expected in FollowPlanes.
		Assert.Equal(4, allies.Length);
		// the enemies' fire, shortened
		foreach (GameObject ally in allies) ally.GetComponent<EnemyBuilding>().Hit(enemy, 100, "regular");
		// One frame after all four take 100 damage, the mission has failed because of the allies.
		Engine.Frame();
		Assert.True(play.failedBecaseOfAlly);
		Assert.Equal("Allies Destroyed", GameObject.Find("MissionFailedScreen/DontGoDown/Text").GetComponent<UnityEngine.UI.Text>().text);
		FlightScene.Until(() => play.pause, 6);
		// Continuing spawns a single new follow plane, tagged planeBuildingAlly and listed among
		// the allies, and clears the failure and pause flags.
		play.ResumeGameFromGameOver();
		Engine.RunSeconds(1);
		GameObject convoy = FlightScene.Planes.FollowPlanes.Single();
		Assert.True(convoy.CompareTag("planeBuildingAlly") && !allies.Contains(convoy));
		Assert.Contains(convoy, FlightScene.Planes.AllyPlanes);
		Assert.False(play.failedBecaseOfAlly || play.pause || play.pauseForGameOver);

		play.QuitToMenu();
		FlightScene.Until(() => Application.loadedLevelName == "Book", 1);
		// Mission 16 puts three enemy planes 3000 m south and three ally spawns 3000 m north, and
		// gives six ground enemies a waypoint only 60 m away.
		FlightScene.Play(16, () =>
		{
			FlightScene.Points(16, new Vector3(0, 300, -500), row().Select(p => p + new Vector3(0, 300, -3000)).Take(3).ToArray());
			foreach (GameObject spawn in FlightScene.Places(16, "AllySpawn", row().Select(p => p + new Vector3(0, 300, 3000)).Take(3).ToArray())) spawn.AddComponent<SpawnTypeOfPlane>();
			FlightScene.Places(16, "GroundEnemy", row());
			FlightScene.Places(16, "GroundWaypoint", new Vector3(0, 0, 60));
		});
		play = FlightScene.GamePlay;
		GameObject[] enemies = FlightScene.Planes.SpecialPlanes.ToArray();
		Assert.Equal(6, enemies.Length);
		// The escape is expected within 5 s, and the pause within 6 more.
		FlightScene.Until(() => play.failedBecaseEnemyGotAway, 5);
		FlightScene.Until(() => play.pause, 6);
		Assert.Equal("Enemy Got Away", GameObject.Find("MissionFailedScreen/DontGoDown/Text").GetComponent<UnityEngine.UI.Text>().text);
		play.ResumeGameFromGameOver();
		// Continuing adds exactly one new special, tagged planeBuildingEnemy and listed as both an
		// enemy and a follow plane. Three frames later the flag stays clear, the six old specials
		// are gone and no planeAI planes remain.
		GameObject escaped = FlightScene.Planes.SpecialPlanes.Except(enemies).Single();
		Assert.True(escaped.CompareTag("planeBuildingEnemy") && FlightScene.Planes.EnemyPlanes.Contains(escaped) && FlightScene.Planes.FollowPlanes.Contains(escaped));
		Assert.False(play.failedBecaseEnemyGotAway || play.pause);
		Engine.Frames(3);
		Assert.False(play.failedBecaseEnemyGotAway);
		Assert.True(enemies.All(e => e == null) && GameObject.FindGameObjectsWithTag("planeAI").Length == 0);
		Assert.Empty(Engine.Errors);
	}
}
