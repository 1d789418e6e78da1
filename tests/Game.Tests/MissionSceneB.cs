using System;
using CinemaDirector;
using UnityEngine;
using UnityEngine.UI;

// The missions of kinds B started as the game starts them: the first scene's AppManager, GameManager.StartMission and
// StartNextLevel (which adds the mission script), then the mission's level built as FlightScene's 3DGame scene with the HUD
// the mission flow finds, the spawn points and waypoints a layout adds, and the prefabs these missions load.
public static class MissionSceneB
{
	static readonly string[] levels = { "3DGameEngland", "3DGameBelgium", "3DGameFirstPersonNoManLand", "3DGameFlanders", "3DGameWestern" };

	public static PlaneMovement Player { get { GameObject p = GameObject.Find("Player"); return p == null ? null : p.GetComponent<PlaneMovement>(); } }

	public static T Launch<T>(int mission, Action layout) where T : MonoBehaviour
	{
		SecurePlayerPrefs.SetInt("FirstTimeStartingApp", 1);
		SecurePlayerPrefs.SetString("LastPlaneUsedName", "BE2C");
		GameObject app = GameScenes.AppManager();
		GameScenes.LoadingScreen();
		GameScenes.Wake();
		foreach (string level in levels) Engine.RegisterScene(level, () => Level(mission, app, layout));
		GameManager game = app.GetComponent<GameManager>();
		game.mission = mission;
		Engine.Frame();
		app.GetComponent<AppManagerGame>().language = "EN";
		game.StartMission();
		Engine.Frame();
		game.StartNextLevel();
		Engine.Frame();
		return app.GetComponent<T>();
	}

	static void Level(int mission, GameObject app, Action layout)
	{
		FlightScene.Build(mission);
		// the level's own AppManager destroys itself before it starts
		foreach (GameManager copy in UnityEngine.Object.FindObjectsOfType<GameManager>()) if (copy.gameObject != app) copy.gameObject.SetActive(false);
		FlightScene.Make("Mission" + mission + "_Intro", null, typeof(Cutscene));
		FlightScene.Make("Count", FlightScene.Make("EnemyUI", null, typeof(Animator)).transform, typeof(Text));
		FlightScene.Make("Count", FlightScene.Make("AllyUI", null).transform, typeof(Text));
		GameObject canvas = FlightScene.Make("Canvas", null, typeof(Canvas), typeof(CanvasGroup), typeof(FadeCanvasGroup));
		canvas.GetComponent<FadeCanvasGroup>().canvasGroup = canvas.GetComponent<CanvasGroup>();
		FlightScene.Make("TimeGUI", null, typeof(TimerForHUD)).GetComponent<TimerForHUD>().timerText = FlightScene.Make("Time", canvas.transform, typeof(Text)).GetComponent<Text>();
		FlightScene.Make("CanvasSkipKillCam", null, typeof(Canvas));
		FlightScene.Make("MissionTextGoal", null, typeof(Image));
		Transform shootGUI = FlightScene.Make("ShootButtonGUI", null).transform;
		for (int i = 0; i < 2; i++) FlightScene.Make("Part" + i, shootGUI, typeof(Image)).SetActive(false);
		GameObject.Find("Main Camera").AddComponent<OrbitCameraPlane>();
		GameObject.Find("Main Camera").AddComponent<CameraSmoothLookAtPlane>();
		GameObject.Find("Main Camera").AddComponent<AudioSource>();
		GameObject.Find("Main Camera").AddComponent<ImageEffects>();
		GameObject.Find("MissionFailedCanvas/MissionFailedGUI/MissionFailedScreen/DontGoDown/Text").AddComponent<ChangeUIObjectLanguage>();
		GameObject.Find("MissionFailedGUI").AddComponent<AudioSource>();
		GameObject.Find("MissionFailedGUI").AddComponent<ImageEffects>();
		GameObject.Find("MissionFailedScreen").AddComponent<Animator>();
		FlightScene.Make("MoneyStoreGUI", null, typeof(Canvas));
		GameObject ground = FlightScene.Make("Terrain", null, typeof(BoxCollider));
		ground.tag = "terrain";
		ground.GetComponent<BoxCollider>().size = new Vector3(40000, 10, 40000);
		ground.transform.position = new Vector3(0, -8, 0);
		FlightScene.Make("Sun", null, typeof(Light));
		GameObject.Find("PlaneManager").AddComponent<ChangeSkyboxEnviroment>();
		foreach (string sky in new[] { "NewBlue", "NewSky", "003-Dawn Overcast", "01-DawnStorm", "08-SunsetStorm-A", "WesternSkybox" })
			Engine.RegisterResource("Skybox/" + sky, new Material { name = sky });
		Prefabs();
		layout();
	}

	// an empty point of the level (spawn point, waypoint)
	public static GameObject Spot(string name, Vector3 position, float yaw = 0)
	{
		GameObject spot = new GameObject(name);
		spot.transform.position = position;
		spot.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return spot;
	}

	// count spawn points name0.. from first, step apart
	public static void Spawns(string name, int count, Vector3 first, Vector3 step, float yaw = 0, int level = 1)
	{
		for (int i = 0; i < count; i++) Spot(name + i, first + step * i, yaw).AddComponent<SpawnTypeOfPlane>().planeDifficultyLevel = level;
	}

	public static void Path(string name, params Vector3[] points)
	{
		for (int i = 0; i < points.Length; i++) Spot(name + i, points[i]);
	}

	// a building, vehicle or gun the guns can hit: EnemyBuilding, its box and its map icon
	static GameObject Target(GameObject go, Vector3 size, float health, string tag = "Untagged")
	{
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		EnemyBuilding building = go.AddComponent<EnemyBuilding>();
		building.health = health;
		building.Icon = FlightScene.Make("Icon", go.transform, typeof(SpriteRenderer));
		return go;
	}

	static GameObject Vehicle(GameObject go)
	{
		Target(go, new Vector3(1.4f, 1.1f, 2), 3);
		go.transform.localScale = new Vector3(5, 5, 5);
		go.AddComponent<CharacterController>();
		go.AddComponent<GroundEnemies>();
		return go;
	}

	static GameObject Gun(string name)
	{
		GameObject gun = Target(Engine.Prefab(name), new Vector3(5, 4, 5), 3, "planeBuildingEnemy");
		FlightScene.Make("Turret", gun.transform, typeof(Turret));
		FlightScene.Make("MaximFlak", gun.transform);
		return gun;
	}

	static void Prefabs()
	{
		Engine.RegisterResource("3DGame/GroundEnemy", Vehicle(Engine.Prefab("GroundEnemy")));
		Engine.RegisterResource("3DGame/Turret", Gun("Turret"));
		Engine.RegisterResource("3DGame/FlackGun", Target(Engine.Prefab("FlackGun"), new Vector3(5, 4, 5), 3, "planeBuildingEnemy"));
		Engine.RegisterResource("3DGame/Models/GroundEnemies/EnemyBuildingTank", Target(Engine.Prefab("EnemyBuildingTank"), new Vector3(6, 4, 10), 3, "planeBuildingEnemy"));
		foreach (string name in new[] { "ShipSmall", "ShipLarge" })
		{
			GameObject ship = Target(Engine.Prefab(name), new Vector3(8, 4, 40), 12);
			ship.AddComponent<MoveForward>();
			if (name == "ShipLarge") ship.AddComponent<EnemySub>();
			FlightScene.Make("TurretPos1", ship.transform).transform.localPosition = new Vector3(0, 4, 10);
			FlightScene.Make("TurretPos2", ship.transform).transform.localPosition = new Vector3(0, 4, -10);
			Engine.RegisterResource("3DGame/" + name, ship);
		}
		GameObject rig = Engine.Prefab("FormationRigV");
		foreach (string side in new[] { "Left", "Right" })
			for (int i = 1; i <= 3; i++) FlightScene.Make("Plane" + side + i, rig.transform).transform.localPosition = new Vector3(side == "Left" ? -20 * i : 20 * i, 0, -20 * i);
		Engine.RegisterResource("3DGame/FormationRigV", rig);
		Engine.RegisterResource("3DGame/FormationRigVBombers", UnityEngine.Object.Instantiate(rig));
		Engine.RegisterResource("3DGame/BackSeatCanvas", Engine.Prefab("BackSeatCanvas"));
		GameObject bigTrain = Engine.Prefab("BigTrain");
		for (int i = 0; i < 11; i++)
		{
			GameObject cart = Vehicle(FlightScene.Make(i == 0 ? "GroundEnemyLead" : "GroundEnemy" + i, bigTrain.transform));
			cart.tag = "planeBuildingEnemy";
			cart.transform.localPosition = new Vector3(0, 0, -12 * i);
		}
		FlightScene.Make("TurretLoc", bigTrain.transform.Find("GroundEnemy6"));
		FlightScene.Make("TurretLoc2", bigTrain.transform.Find("GroundEnemy9"));
		Engine.RegisterResource("3DGame/BigTrain", bigTrain);
	}

	// ground enemies on a path (16, 26): the column drives away from the player along the road to its end
	public static void GroundEnemyLevel(int mission, float roadEnd)
	{
		string m = "Mission" + mission;
		Spot(m + "PlayerSpawn", new Vector3(0, 20, 0));
		Spawns(m + "AISpawn", 6, new Vector3(-500, 300, -2000), new Vector3(100, 0, 0), 180);
		Spawns(m + "AllySpawn", 3, new Vector3(-500, 300, -3000), new Vector3(100, 0, 0), 180);
		Spawns(m + "GroundEnemy", 6, new Vector3(0, 20, 150), new Vector3(0, 0, 20));
		Path(m + "GroundWaypoint", new Vector3(0, 20, roadEnd));
	}

	// protect ground allies (19, 32): the column drives its road while the enemy planes come in ahead of the player
	public static void GroundAllyLevel(int mission, float roadEnd, float playerAt, float enemiesAt, int enemyLevel)
	{
		string m = "Mission" + mission;
		Spot(m + "PlayerSpawn", new Vector3(0, 60, playerAt));
		Spawns(m + "AISpawn", 12, new Vector3(0, 80, enemiesAt), new Vector3(0, 0, 300), 180, enemyLevel);
		Spawns(m + "GroundAlly", 5, new Vector3(0, 0, 100), new Vector3(0, 0, 20));
		Path(m + "GroundWaypoint", new Vector3(0, 0, roadEnd));
	}

	// u-boat (8, 14): the boat sails west (-x) from ahead of the player toward the distance limit
	public static void UBoatLevel(int mission, float limit)
	{
		string m = "Mission" + mission;
		Spot(m + "PlayerSpawn", new Vector3(0, 4, 0));
		Spot(m + "UBoatSpawn", new Vector3(0, 0, 400), -90);
		Spot(m + "UBoatDistanceLimit", new Vector3(-limit, 0, 400));
		Spawns(m + "AllySpawn", 2, new Vector3(-3000, 300, -3000), new Vector3(100, 0, 0), 180);
		Spot(m + "AllySpawn", new Vector3(-3000, 300, -3000), 180).AddComponent<SpawnTypeOfPlane>();
		Spawns(m + "AISpawn", 6, new Vector3(3000, 300, 3000), new Vector3(100, 0, 0));
		Spot(m + "SubDivePos0", new Vector3(0, 0, 600), -90);
		Spot(m + "SubDivePos1", new Vector3(0, 0, 400), -90);
	}

	// back-seat gunner (11, 31): the player's plane flies a loop of waypoints, the enemies come up from behind
	public static void BackSeatLevel(int mission)
	{
		string m = "Mission" + mission;
		Spot(m + "PlayerSpawn", new Vector3(0, 300, 0));
		Path(m + "FlyingWaypoint", new Vector3(0, 300, 2000), new Vector3(2000, 300, 2000), new Vector3(2000, 300, 0), new Vector3(0, 300, 0));
		Spawns(m + "AISpawn", 10, new Vector3(0, 300, -300), new Vector3(0, 0, -150));
	}

	// escort (7): the allied formation flies its loop with the enemies on its tail, the player far away
	public static void EscortLevel(int mission)
	{
		string m = "Mission" + mission;
		Spot(m + "PlayerSpawn", new Vector3(0, 200, -6000), 180);
		Spot(m + "FormationSpawn", new Vector3(0, 200, 0)).AddComponent<SpawnTypeOfPlane>().howManyPlanesForFormation = 2;
		Path(m + "FlyingWaypoint", new Vector3(0, 200, 3000), new Vector3(3000, 200, 3000), new Vector3(3000, 200, 0), new Vector3(0, 200, 0));
		Spawns(m + "AISpawn", 3, new Vector3(-50, 200, -500), new Vector3(50, 0, 0), 0, 19);
	}

	public static Vector3? Nearest(string tag)
	{
		GameObject nearest = null;
		foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag))
			if (nearest == null || Vector3.Distance(target.transform.position, Player.transform.position) < Vector3.Distance(nearest.transform.position, Player.transform.position)) nearest = target;
		return nearest == null ? (Vector3?)null : nearest.transform.position;
	}

	// the player's hands: the arrow keys bank and climb toward the aim point, the fire key held while it is ahead
	public static void Steer(Vector3 aim, bool fire = true)
	{
		PlaneMovement player = Player;
		if (player == null) return;
		Vector3 local = Quaternion.Inverse(player.transform.rotation) * (aim - player.transform.position);
		float yaw = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg, pitch = Mathf.Atan2(local.y, new Vector2(local.x, local.z).magnitude) * Mathf.Rad2Deg;
		Input.SetKey(KeyCode.LeftArrow, yaw < -1);
		Input.SetKey(KeyCode.RightArrow, yaw > 1);
		Input.SetKey(KeyCode.DownArrow, pitch > 1);
		Input.SetKey(KeyCode.UpArrow, pitch < -1);
		Input.SetKey(KeyCode.M, fire && Mathf.Abs(yaw) < 20 && Mathf.Abs(pitch) < 20);
	}

	// the rear gunner's hands: a drag turns the back-seat gun toward the aim point, the fire key held once it is on it
	public static void AimBackSeat(Vector3 aim)
	{
		Transform gun = Player.transform.Find("BackSeatCamera");
		Vector3 want = Quaternion.LookRotation(Quaternion.Inverse(gun.parent.rotation) * (aim - gun.position)).eulerAngles;
		Vector3 now = gun.localEulerAngles;
		float x = Mathf.DeltaAngle(now.y, want.y), y = -Mathf.DeltaAngle(now.x, want.x);
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", Mathf.Clamp(x / 2.5f, -4, 4));
		Input.SetAxis("Mouse Y", Mathf.Clamp(y / 2.5f, -4, 4));
		Input.SetKey(KeyCode.M, Vector3.Angle(gun.forward, aim - gun.position) < 3);
	}

	// frames until the mission ends (MissionComplete or MissionFailed) or the frames run out
	public static bool Play(int frames, Func<Vector3?> aim, bool backSeat = false)
	{
		GamePlayManager game = FlightScene.GamePlay;
		for (int i = 0; i < frames && !game.pauseForVictory && !game.pauseForGameOver; i++)
		{
			Vector3? point = aim();
			if (!point.HasValue) Input.SetKey(KeyCode.M, false);
			else if (backSeat) AimBackSeat(point.Value);
			else Steer(point.Value);
			Engine.Frame();
		}
		return game.pauseForVictory || game.pauseForGameOver;
	}
}

// the Main Camera's image effects (renderer data): they take the game's messages and draw nothing here
public class ImageEffects : MonoBehaviour
{
	void setIntensity(float intensity) { }
	void setColor(Color color) { }
	void setVignetGoal(float goal) { }
	void setScreenBlackAndWhite() { }
	void TurnOnBlur() { }
}
