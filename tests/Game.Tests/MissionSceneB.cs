using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The levels of the back-seat, ground, u-boat, train and staged ground attack missions (and the escort formation the
// continue test needs), laid into FlightScene's level: ground, spawn points, waypoints, the prefabs these missions load,
// and the player's hands (pilot and rear gunner).
public static class MissionSceneB
{
	public static PlaneMovement Player { get { GameObject p = GameObject.Find("Player"); return p == null ? null : p.GetComponent<PlaneMovement>(); } }

	// the mission launched as the game runs it (from a mission under way: quit to the Book first), its level laid
	// out by layout; the player's plane (BE2C, or the rear gunner's "Bristol") upgraded all but its engine, with the
	// stronger allies and health kit boosts
	public static T Launch<T>(int mission, Action layout) where T : MonoBehaviour
	{
		Action level = () =>
		{
			foreach (string stat in new[] { "Durability", "WepondSpeed", "WepondAccuracy", "WepondDamage" })
				foreach (string plane in new[] { "BE2C", "Bristol" }) SecurePlayerPrefs.SetInt(plane + stat, 19);
			foreach (int boost in new[] { 5, 6 }) AppManagerGame.GetInstance().SetTempUpgrade(boost);
			GameObject ground = FlightScene.Make("Terrain", null, typeof(BoxCollider));
			ground.tag = "terrain";
			ground.GetComponent<BoxCollider>().size = new Vector3(40000, 10, 40000);
			ground.transform.position = new Vector3(0, -8, 0);
			Transform shootGUI = FlightScene.Make("ShootButtonGUI", null).transform, bombGUI = FlightScene.Make("BombGUI", null).transform;
			foreach (Transform gui in new[] { shootGUI, shootGUI, bombGUI }) FlightScene.Make("Part", gui, typeof(Image)).SetActive(false);
			Prefabs();
			layout();
		};
		if (GameObject.Find("GamePlayManager") == null) FlightScene.Launch(mission, level);
		else
		{
			FlightScene.GamePlay.QuitToMenu();
			FlightScene.Until(() => Application.loadedLevelName == "Book", 1);
			FlightScene.Play(mission, level);
		}
		return GameObject.Find("AppManager").GetComponent<T>();
	}

	public static GameObject Spot(string name, Vector3 position, float yaw = 0)
	{
		GameObject spot = FlightScene.Make(name, null);
		spot.transform.position = position;
		spot.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return spot;
	}

	// count spawn points name0.. from first, step apart, of the given plane level
	public static void Spawns(string name, int count, Vector3 first, Vector3 step, float yaw = 0, int level = 1)
	{
		for (int i = 0; i < count; i++) Spot(name + i, first + step * i, yaw).AddComponent<SpawnTypeOfPlane>().planeDifficultyLevel = level;
	}

	public static void Path(string name, params Vector3[] points)
	{
		for (int i = 0; i < points.Length; i++) Spot(name + i, points[i]);
	}

	// a building, vehicle or gun the guns and bombs hit: EnemyBuilding, its box and its map icon
	static GameObject Target(GameObject go, Vector3 size, string tag = "Untagged")
	{
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<EnemyBuilding>().Icon = FlightScene.Make("Icon", go.transform, typeof(SpriteRenderer));
		return go;
	}

	public static EnemyBuilding Building(string name, Transform parent, Vector3 position)
	{
		GameObject building = Target(FlightScene.Make(name, parent), new Vector3(10, 8, 10), "planeBuildingEnemy");
		building.transform.position = position;
		return building.GetComponent<EnemyBuilding>();
	}

	static GameObject Vehicle(GameObject go, string tag = "Untagged")
	{
		Target(go, new Vector3(1.4f, 1.1f, 2), tag).transform.localScale = new Vector3(5, 5, 5);
		go.GetComponent<EnemyBuilding>().getRidOfColliderWhenKilled = true;
		go.AddComponent<CharacterController>();
		go.AddComponent<GroundEnemies>();
		return go;
	}

	static GameObject Train(string name, int carts)
	{
		GameObject train = Engine.Prefab(name);
		for (int i = 0; i < carts; i++) Vehicle(FlightScene.Make(i == 0 ? "GroundEnemyLead" : "GroundEnemy" + i, train.transform), "planeBuildingEnemy").transform.localPosition = new Vector3(0, 0, -12 * i);
		return train;
	}

	static void Prefabs()
	{
		Engine.RegisterResource("3DGame/GroundEnemy", Vehicle(Engine.Prefab("GroundEnemy")));
		GameObject ship = Target(Engine.Prefab("ShipSmall"), new Vector3(8, 4, 40));
		ship.AddComponent<MoveForward>();
		FlightScene.Make("TurretPos1", ship.transform).transform.localPosition = new Vector3(0, 4, 10);
		Engine.RegisterResource("3DGame/ShipSmall", ship);
		GameObject rig = Engine.Prefab("FormationRigV");
		foreach (string side in new[] { "Left", "Right" })
			for (int i = 1; i <= 3; i++) FlightScene.Make("Plane" + side + i, rig.transform).transform.localPosition = new Vector3(side == "Left" ? -25 * i : 25 * i, 0, -25 * i);
		Engine.RegisterResource("3DGame/FormationRigV", rig);
		Engine.RegisterResource("3DGame/FormationRigVBombers", UnityEngine.Object.Instantiate(rig));
		Engine.RegisterResource("3DGame/BackSeatCanvas", Engine.Prefab("BackSeatCanvas"));
		GameObject bigTrain = Train("BigTrain", 11);
		FlightScene.Make("TurretLoc", bigTrain.transform.Find("GroundEnemy6"));
		FlightScene.Make("TurretLoc2", bigTrain.transform.Find("GroundEnemy9"));
		Engine.RegisterResource("3DGame/BigTrain", bigTrain);
	}

	// back-seat gunner (11, 31): the player's plane flies a loop of waypoints, the enemies come up from behind
	public static void BackSeatLevel(int mission)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 300, 0));
		Path(m + "FlyingWaypoint", new Vector3(0, 300, 2000), new Vector3(2000, 300, 2000), new Vector3(2000, 300, 0), new Vector3(0, 300, 0));
		Spawns(m + "AISpawn", 10, new Vector3(0, 300, -300), new Vector3(0, 0, -150));
	}

	// ground enemies on a path (16, 26): the column drives away from the player along the road to its end
	public static void GroundEnemyLevel(int mission, float roadEnd)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 0, 0));
		Spawns(m + "AISpawn", 6, new Vector3(-500, 300, -2000), new Vector3(100, 0, 0), 180);
		Spawns(m + "AllySpawn", 3, new Vector3(-500, 300, -3000), new Vector3(100, 0, 0), 180);
		Spawns(m + "GroundEnemy", 6, new Vector3(0, 0, 150), new Vector3(0, 0, 20));
		Path(m + "GroundWaypoint", new Vector3(0, 0, roadEnd));
	}

	// protect ground allies (19, 32): the column drives its road, the enemy planes come in from far ahead
	public static void GroundAllyLevel(int mission, float roadEnd)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 20, 0));
		Spawns(m + "AISpawn", 12, new Vector3(-300, 80, 2000), new Vector3(50, 0, 0), 180);
		Spawns(m + "GroundAlly", 5, new Vector3(0, 0, 100), new Vector3(0, 0, 20));
		Path(m + "GroundWaypoint", new Vector3(0, 0, roadEnd));
	}

	// u-boat (8): the boat sails west (-x) ahead of the player toward the distance limit
	public static void UBoatLevel(int mission, float limit)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 4, 0));
		Spot(m + "UBoatSpawn", new Vector3(0, 0, 400), -90);
		Spot(m + "UBoatDistanceLimit", new Vector3(-limit, 0, 400));
		Spot(m + "AllySpawn", new Vector3(-3000, 300, -3000), 180).AddComponent<SpawnTypeOfPlane>();
	}

	// train (36): the enemy planes in a row ahead of the player, the train waiting at its station for them to go
	public static void TrainLevel(int mission, float trackEnd)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 100, 0));
		Spawns(m + "AISpawn", 12, new Vector3(-220, 100, 600), new Vector3(40, 0, 0), 180, 0);
		Spawns(m + "AllySpawn", 4, new Vector3(-45, 100, -200), new Vector3(30, 0, 0), 0, 0);
		Spot(m + "TrainSpawn", new Vector3(0, 0, 300));
		Spot(m + "_Intro_Train", Vector3.zero).AddComponent<CinemaDirector.Cutscene>().duration = 3;
		Path(m + "GroundWaypoint", new Vector3(0, 0, trackEnd));
	}

	// staged ground attack (28): the guns, then two groups of buildings in a line ahead of the player; the planes
	// far away
	public static void AerodromeLevel(int mission)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 30, 0));
		Spawns(m + "AISpawn", 8, new Vector3(3000, 300, 3000), new Vector3(50, 0, 0), 0, 0);
		Spawns(m + "AllySpawn", 3, new Vector3(-3000, 300, 3000), new Vector3(50, 0, 0));
		Path(m + "Turret", new Vector3(-15, 0, 400), new Vector3(15, 0, 500));
		Path(m + "FlackGun", new Vector3(-15, 0, 600), new Vector3(15, 0, 700));
		for (int part = 1; part <= 2; part++)
		{
			Transform boss = FlightScene.Make(m + "BossPart" + part, null).transform;
			for (int i = 0; i < 3; i++) Building("Hangar" + i, boss, new Vector3(0, 0, 600 * part + 300 + 40 * i));
		}
	}

	// escort (7): the allied formation flies its loop with the enemies on its tail, the player far away
	public static void EscortLevel(int mission)
	{
		string m = "Mission" + mission;
		FlightScene.Points(mission, new Vector3(0, 200, -6000));
		Spot(m + "FormationSpawn", new Vector3(0, 200, 0)).AddComponent<SpawnTypeOfPlane>().howManyPlanesForFormation = 2;
		Path(m + "FlyingWaypoint", new Vector3(0, 200, 3000), new Vector3(3000, 200, 3000), new Vector3(3000, 200, 0), new Vector3(0, 200, 0));
		Spawns(m + "AISpawn", 3, new Vector3(-50, 200, -500), new Vector3(50, 0, 0), 0, 19);
	}

	// the first of the named objects still standing
	public static Vector3? First(params string[] names)
	{
		foreach (string name in names)
		{
			GameObject target = GameObject.Find(name);
			if (target != null && target.CompareTag("planeBuildingEnemy")) return target.transform.position;
		}
		return null;
	}

	public static Vector3? Nearest(string tag)
	{
		return Nearest(GameObject.FindGameObjectsWithTag(tag));
	}

	public static Vector3? Nearest(System.Collections.Generic.IEnumerable<GameObject> among)
	{
		GameObject[] targets = among.Where(t => t != null).ToArray();
		if (targets.Length == 0 || Player == null) return null;
		return targets.OrderBy(t => Vector3.Distance(t.transform.position, Player.transform.position)).First().transform.position;
	}

	// the pilot's hands: the phone tilted to bank and climb toward the aim point (a ground target: braking behind it, and
	// once passed, flown on from before turning back), the fire key held while it is in the sights, the health kit
	// taken when hurt
	public static void Steer(Vector3 aim)
	{
		Transform plane = Player.transform;
		Vector3 to = aim - plane.position, local = Quaternion.Inverse(plane.rotation) * to, ahead = plane.forward;
		float yaw = Mathf.Atan2(ahead.z * to.x - ahead.x * to.z, ahead.x * to.x + ahead.z * to.z) * Mathf.Rad2Deg;
		float pitch = Mathf.Atan2(local.y, local.z) * Mathf.Rad2Deg;
		if (aim.y < 10 && local.magnitude < 150 && (Mathf.Abs(yaw) > 30 || Mathf.Abs(pitch) > 30)) yaw = pitch = 0;
		if (plane.position.y < -1 && ahead.y < 0.2f) pitch = plane.up.y < 0 ? -90 : 90;
		Input.acceleration = Player.setOffset ? Vector3.zero : new Vector3(0, Mathf.Clamp(yaw * 4, -60, 60) / 63, -Mathf.Clamp(pitch * 4, -60, 60) / 63);
		Input.SetKey(KeyCode.M, Mathf.Abs(local.x) < 4 && Mathf.Abs(local.y) < 2.5f && local.z > 0 && local.z < 600);
		Input.SetKey(KeyCode.D, Player.health < 8);
		Input.SetKey(KeyCode.V, aim.y < 10 && local.z > 0 && local.z < 150);
	}

	// the rear gunner's hands: a drag turns the back-seat gun toward the aim point, the fire key held once it is on it,
	// the health kit taken when hurt
	public static void AimBackSeat(Vector3 aim)
	{
		Transform gun = Player.transform.Find("BackSeatCamera");
		Vector3 want = Quaternion.LookRotation(Quaternion.Inverse(gun.parent.rotation) * (aim - gun.position)).eulerAngles;
		Vector3 now = gun.localEulerAngles;
		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", Mathf.Clamp(Mathf.DeltaAngle(now.y, want.y) / 2.5f, -4, 4));
		Input.SetAxis("Mouse Y", Mathf.Clamp(-Mathf.DeltaAngle(now.x, want.x) / 2.5f, -4, 4));
		Input.SetKey(KeyCode.M, Vector3.Angle(gun.forward, aim - gun.position) < 3);
		Input.SetKey(KeyCode.D, Player.health < 8);
	}

	// frames until the mission ends (MissionComplete or MissionFailed) or the frames run out; aim gives the point
	// the player goes for (none: hands off)
	public static bool Play(int frames, Func<Vector3?> aim, bool backSeat = false, Func<bool> until = null)
	{
		GamePlayManager game = FlightScene.GamePlay;
		for (int i = 0; i < frames && !game.pauseForVictory && !game.pauseForGameOver && (until == null || !until()); i++)
		{
			Vector3? point = Player == null ? null : aim();
			if (!point.HasValue) Input.SetKey(KeyCode.M, false);
			else if (backSeat) AimBackSeat(point.Value);
			else Steer(point.Value);
			Engine.Frame();
		}
		return game.pauseForVictory || game.pauseForGameOver;
	}

	// the game-over screen up, then its continue
	public static void Continue()
	{
		FlightScene.Until(() => FlightScene.GamePlay.pause, 6);
		FlightScene.GamePlay.ResumeGameFromGameOver();
		Engine.Frame();
	}
}
