using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A 3DGame mission scene as the game finds it: AppManager, PlaneManager, GamePlayManager and its UI, MissionText,
// Main Camera (following the player), the shoot button and bullet display, and the plane prefab "3DGame/plane".
public static class FlightScene
{
	public static PlaneManager Planes { get { return GameObject.Find("PlaneManager").GetComponent<PlaneManager>(); } }
	public static GamePlayManager GamePlay { get { return GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>(); } }

	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static void Build(int mission)
	{
		SecurePlayerPrefs.SetInt("FirstTimeStartingApp", 1);
		SecurePlayerPrefs.SetString("LastPlaneUsedName", "BE2C");
		Make("AppManager", null, typeof(StoreUpgradeValues), typeof(AppManagerGame), typeof(GameManager)).GetComponent<GameManager>().mission = mission;
		Scene();
	}

	// the level's own objects (AppManager comes from the first scene and is kept)
	public static void Scene()
	{
		Make("PlaneManager", null, typeof(PlaneManager));
		Make("GamePlayManager", null, typeof(GamePlayManager));
		Make("BlackFade", null, typeof(Image));
		Make("Child", Make("PauseMenuGUI", null).transform);
		Make("Child", Make("RespawnMenu", null).transform);
		Make("moneyEarnedSpawn", Make("MoneyEarnedSpawnGUI", null, typeof(Animator)).transform, typeof(Text));
		Transform failed = Make("MissionFailedCanvas", null).transform;
		foreach (string part in new[] { "MissionFailedGUI", "MissionFailedScreen", "DontGoDown" }) failed = Make(part, failed).transform;
		Make("Text", failed, typeof(Text));
		Make("MissionTextFirst", null, typeof(Text), typeof(Animator));
		MissionText missionText = Make("MissionText", null, typeof(Text), typeof(MissionText)).GetComponent<MissionText>();
		missionText.tempMessageText = missionText.timerOutOfBounds = string.Empty;
		Make("Main Camera", null, typeof(Camera), typeof(CameraFollowPlane)).tag = "MainCamera";
		GameObject shoot = Make("ShootButton", null, typeof(Image), typeof(Button), typeof(ShootButton));
		shoot.GetComponent<ShootButton>().reloadingAnimationObject = Make("Reload", shoot.transform, typeof(Animator));
		GameObject bullets = Make("BulletDisplay", null, typeof(BulletDisplayGUI));
		bullets.GetComponent<BulletDisplayGUI>().bulletImages = new List<GameObject>();
		for (int i = 0; i < 5; i++) Make("Bullet" + i, bullets.transform, typeof(Image));
		Engine.RegisterResource("3DGame/plane", PlanePrefab());
	}

	// the plane prefab with the children the game looks up
	static GameObject PlanePrefab()
	{
		GameObject plane = Engine.Prefab("plane");
		BoxCollider body = plane.AddComponent<BoxCollider>();
		body.size = new Vector3(12, 4, 10);
		body.isTrigger = true;
		PlaneMovement movement = plane.AddComponent<PlaneMovement>();
		plane.AddComponent<SwipeFlipPlane>();
		GameObject poly = Make("Poly", plane.transform, typeof(LODGroup));
		foreach (Vector3 size in new[] { new Vector3(8, 1, 2), new Vector3(1, 1, 6) })
		{
			BoxCollider box = poly.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
		}
		poly.AddComponent<PlaneMeshCollider>();
		Make("PolyShootCollider", poly.transform, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(10, 3, 8);
		movement.playerMainModel = Make("PolyLOD0", poly.transform, typeof(SkinnedMeshRenderer));
		Make("Prop", poly.transform, typeof(MeshRenderer));
		Make("crosshair", poly.transform, typeof(SpriteRenderer));
		Make("crosshairBomb", poly.transform, typeof(SpriteRenderer));
		Make("InFrontOfPlayerTarget", plane.transform).transform.localPosition = new Vector3(0, 0, 30);
		movement.cameraFollowObject = Make("CameraFollowObject", plane.transform);
		movement.cameraFollowObject.transform.localPosition = new Vector3(0, 3, -12);
		Make("crosshairBomb", Make("BombSpawnLocation", Make("CameraLocPBomb", plane.transform).transform).transform, typeof(SpriteRenderer));
		GameObject backSeat = Make("BackSeatCamera", plane.transform, typeof(BackSeatCamera));
		Make("crosshair", backSeat.transform, typeof(SpriteRenderer)).SetActive(false);
		backSeat.SetActive(false);
		Make("CollisionAvoidSphere", plane.transform, typeof(SphereCollider), typeof(CollisionAvoid)).GetComponent<SphereCollider>().isTrigger = true;
		Make("Icon", plane.transform, typeof(SpriteRenderer));
		return plane;
	}

	// spawns a plane as the missions do: Instantiate the prefab, then set tag and fields
	public static PlaneMovement Plane(string tag, Vector3 position, Quaternion rotation)
	{
		GameObject plane = UnityEngine.Object.Instantiate(Resources.Load("3DGame/plane"), position, rotation) as GameObject;
		plane.tag = tag;
		return plane.GetComponent<PlaneMovement>();
	}

	// the player as Mission5Combat spawns it
	public static PlaneMovement Player(Vector3 position, Quaternion rotation)
	{
		PlaneMovement player = Plane("planePlayer", position, rotation);
		player.name = "Player";
		player.shootMode = 1;
		return player;
	}

	// ---- J31-J35: a mission flown as the game runs it (controls, crosshairs, HUD, end screens, spawn points) ----

	static readonly string[] Levels = { "3DGameEngland", "3DGameBelgium", "3DGameFirstPersonNoManLand", "3DGameFlanders", "3DGameWestern" };

	// the app launched with a language saved (so Book opens), then Play(mission, points)
	public static PlaneMovement Launch(int mission, Action points)
	{
		SecurePlayerPrefs.SetString("languageChossen", "EN");
		SecurePlayerPrefs.SetInt("FinishedBookTutorial", 1);
		GameScenes.Launch();
		Until(() => Application.loadedLevelName == "Book", 5);
		return Play(mission, points);
	}

	// from Book, the mission started as the store's play button does; each level holds Scene(), Hud() and the
	// mission's spawn points laid out by points. Returns the player once the mission has spawned the planes, before
	// they start
	public static PlaneMovement Play(int mission, Action points)
	{
		foreach (string level in Levels) Engine.RegisterScene(level, () => { Scene(); Hud(); points(); });
		GameManager game = GameObject.Find("AppManager").GetComponent<GameManager>();
		game.mission = mission;
		game.StartMission();
		Engine.Frame();
		game.StartNextLevel();
		Engine.Frame();
		return PlayerPlane;
	}

	public static PlaneMovement PlayerPlane { get { return GameObject.Find("Player").GetComponent<PlaneMovement>(); } }

	// frames until done, at most seconds of unscaled time (a paused game stops scaled time)
	public static void Until(Func<bool> done, float seconds)
	{
		for (float end = Time.unscaledTime + seconds; !done(); Engine.Frame())
			if (Time.unscaledTime > end) throw new TimeoutException();
	}

	// "Mission{n}" spawn points: the player's, the AI's, the intro cut-scene
	public static void Points(int mission, Vector3 player, params Vector3[] ai)
	{
		Make("Mission" + mission + "PlayerSpawn", null).transform.position = player;
		foreach (GameObject spawn in Places(mission, "AISpawn", ai)) spawn.AddComponent<SpawnTypeOfPlane>();
		Make("Mission" + mission + "_Intro", null, typeof(CinemaDirector.Cutscene));
	}

	// "Mission{n}{kind}{i}" points at the given places
	public static GameObject[] Places(int mission, string kind, params Vector3[] places)
	{
		GameObject[] points = new GameObject[places.Length];
		for (int i = 0; i < places.Length; i++) (points[i] = Make("Mission" + mission + kind + i, null)).transform.position = places[i];
		return points;
	}

	// what the level adds to Scene(): sun and sky, camera scripts, crosshairs, flight controls, HUD, end screens, bombs
	public static void Hud()
	{
		Make("Sun", null, typeof(Light));
		GameObject.Find("PlaneManager").AddComponent<ChangeSkyboxEnviroment>();
		GameObject cam = GameObject.Find("Main Camera");
		foreach (Type t in new[] { typeof(OrbitCameraPlane), typeof(CameraSmoothLookAtPlane), typeof(AudioSource), typeof(ScreenEffects) }) cam.AddComponent(t);
		GamePlayManager play = GamePlay;
		play.mainShootCrossHair = Make("crosshair", cam.transform, typeof(SpriteRenderer), typeof(crossHairFadeGame));
		play.bombCrossHair = Make("crosshairBomb", cam.transform, typeof(SpriteRenderer), typeof(crossHairFadeGame));
		((GameObject)Resources.Load("3DGame/plane")).transform.Find("CameraLocPBomb/BombSpawnLocation/crosshairBomb").gameObject.AddComponent<crossHairFadeGame>();
		Make("BrakeButton", null, typeof(BrakeButton));
		Make("LookAroundButton", null, typeof(LookAroundButtonReference));
		Make("BombViewButton", null, typeof(Image), typeof(Button), typeof(BombViewToggle));
		BulletDisplayGUI bullets = GameObject.Find("BulletDisplay").GetComponent<BulletDisplayGUI>();
		bullets.fullBullet = new Sprite { name = "BulletFull" };
		bullets.emplyBullet = new Sprite { name = "BulletEmpty" };
		Make("Text", Make("EnemyUI", null, typeof(Animator)).transform, typeof(Text));
		Make("Text", Make("AllyUI", null, typeof(Animator)).transform, typeof(Text));
		GameObject timer = Make("TimeGUI", null, typeof(Text), typeof(TimerForHUD));
		timer.GetComponent<TimerForHUD>().timerText = timer.GetComponent<Text>();
		GameObject hud = Make("Canvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(FadeCanvasGroup));
		hud.GetComponent<FadeCanvasGroup>().canvasGroup = hud.GetComponent<CanvasGroup>();
		Make("FramesPerSecond", null, typeof(FramesPerSecondController));
		Make("MissionTextGoal", null, typeof(RectTransform));
		GameScenes.LoadingScreen();
		GameScenes.Wake();
		GameObject.Find("MissionFailedGUI").AddComponent<AudioSource>();
		GameObject.Find("MissionFailedGUI").AddComponent<ScreenEffects>();
		GameObject.Find("MissionFailedScreen").AddComponent<Animator>();
		GameObject.Find("MissionFailedScreen/DontGoDown/Text").AddComponent<ChangeUIObjectLanguage>();
		Make("MoneyStoreGUI", null, typeof(Canvas)).GetComponent<Canvas>().enabled = false;
		GameObject skip = Make("CanvasSkipKillCam", null, typeof(Canvas));
		skip.GetComponent<Canvas>().enabled = false;
		SkipKillCam skipButton = Make("SkipKillCamButton", skip.transform, typeof(Button), typeof(SkipKillCam)).GetComponent<SkipKillCam>();
		skipButton.GetComponent<Button>().onClick.AddListener(skipButton.SkipKillCamButtonPress);
		ResultsScreen results = Make("ResultsGUI", null, typeof(ResultsScreen), typeof(ScreenEffects)).GetComponent<ResultsScreen>();
		Transform page = Make("ResultsPage", results.transform, typeof(Image), typeof(Animator)).transform;
		Func<string, Text> label = n => Make(n, page, typeof(Text)).GetComponent<Text>();
		results.resultsScreenPage = page.gameObject;
		results.bulletAccuracyText = label("Accuracy");
		results.goalAccuracyText = label("GoalAccuracy");
		results.healthText = label("Health");
		results.goalHealthText = label("GoalHealth");
		results.TimeText = label("Time");
		results.goalTimeText = label("GoalTime");
		results.EnemyKilledText = label("Kills");
		results.displayMoneyResult = label("Money");
		results.displayMoneyEarnedDuringMission = label("MoneyEarned");
		results.starsAnimation = Make("Stars", page, typeof(Animator));
		results.skipToThreeStars = Make("SkipToThreeStars", page, typeof(Button), typeof(Animator)).GetComponent<Button>();
		results.starGoalStats = Resources.Load<TextAsset>("StarGoalStats");
		Engine.RegisterResource("3DGame/Bomb", BombPrefab());
		Engine.RegisterResource("3DGame/Turret", TurretPrefab());
		Engine.RegisterResource("3DGame/FlackGun", FlackGunPrefab());
		Engine.RegisterResource("3DGame/GroundEnemy", GroundUnitPrefab());
	}

	// a vehicle that drives a mission's ground path (enemy or ally as the mission tags it)
	static GameObject GroundUnitPrefab()
	{
		GameObject unit = Engine.Prefab("GroundEnemy");
		unit.AddComponent<BoxCollider>();
		unit.AddComponent<CharacterController>();
		unit.AddComponent<EnemyBuilding>();
		unit.AddComponent<GroundEnemies>();
		Make("Icon", unit.transform, typeof(SpriteRenderer));
		return unit;
	}

	// a gun emplacement: the building with its base gun and the turning "Turret" with its "Gun"
	static GameObject TurretPrefab()
	{
		GameObject turret = Engine.Prefab("Turret");
		turret.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
		turret.AddComponent<EnemyBuilding>();
		Make("Gun", Make("Turret", turret.transform, typeof(Turret)).transform);
		Make("MaximFlak", turret.transform);
		return turret;
	}

	// an anti-aircraft gun whose shells burst ahead of the nearest plane
	static GameObject FlackGunPrefab()
	{
		GameObject gun = Engine.Prefab("FlackGun");
		gun.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		gun.AddComponent<EnemyBuilding>();
		GameObject shell = Engine.Prefab("FlackExplosion");
		shell.AddComponent<AudioSource>();
		shell.AddComponent<FlackExplosion>().explosionParticles = Engine.Prefab("FlackBurst");
		gun.AddComponent<FireFlackAtPlayer>().flackExplosion = shell;
		return gun;
	}

	static GameObject BombPrefab()
	{
		GameObject bomb = Engine.Prefab("Bomb");
		bomb.tag = "bomb";
		bomb.AddComponent<BombMovement>();
		Make("BombCollider", bomb.transform, typeof(BoxCollider), typeof(BombCollider)).GetComponent<BoxCollider>().isTrigger = true;
		return bomb;
	}

	// a prefab of "3DGame/" placed 280 m below the player's path, ahead of it
	public static GameObject Below(string prefab, float ahead)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Resources.Load("3DGame/" + prefab), PlayerPlane.transform.TransformPoint(new Vector3(0, -280, ahead)), Quaternion.identity);
	}

	// a building the game's guns and bombs hit (BoxCollider as the scene gives it)
	public static EnemyBuilding Building(string name, Vector3 position, Vector3 size)
	{
		GameObject go = Make(name, null);
		go.tag = "planeBuildingEnemy";
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = size;
		return go.AddComponent<EnemyBuilding>();
	}
}

// the camera's image effects and the end screens' blur: renderer scripts of the scene, not rebuilt
public class ScreenEffects : MonoBehaviour
{
	void setIntensity(float intensity) { }
	void setColor(Color color) { }
	void setVignetGoal(float goal) { }
	void setScreenBlackAndWhite() { }
	void TurnOnBlur() { }
}
