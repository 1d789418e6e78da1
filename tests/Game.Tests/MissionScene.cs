using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The campaign missions' own scene objects and prefabs (spawn points, formations, zeppelin, balloons, tutorial HUD),
// laid into FlightScene's level, and the player's hands in a fight.
public static class MissionScene
{
	// the mission launched as the game runs it (FlightScene.Launch), its level laid out by points; the player's BE2C has
	// all upgrades but the engine's and the stronger allies and health kit boosts; prefabs and plane parts missions use
	public static PlaneMovement Launch(int n, Action points)
	{
		Engine.RegisterResource("3DGame/HighFlyingBarrior", Engine.Prefab("HighFlyingBarrior"));
		Engine.RegisterResource("3DGame/ObBalloon", Balloon());
		Engine.RegisterResource("3DGame/Zepplin", Zeppelin());
		Engine.RegisterResource("3DGame/FormationRigV", Rig("FormationRigV"));
		Engine.RegisterResource("3DGame/FormationRigVBombers", Rig("FormationRigVBombers"));
		GameObject box = Engine.Prefab("FormationDecectionBox");
		box.AddComponent<BoxCollider>().size = new Vector3(60, 30, 40);
		box.AddComponent<FormationDecectionBox>();
		Engine.RegisterResource("3DGame/FormationDecectionBox", box);
		return FlightScene.Launch(n, () =>
		{
			foreach (string stat in new[] { "Durability", "WepondSpeed", "WepondAccuracy", "WepondDamage" }) SecurePlayerPrefs.SetInt("BE2C" + stat, 19);
			foreach (int boost in new[] { 5, 6 }) AppManagerGame.GetInstance().SetTempUpgrade(boost);
			Transform poly = ((GameObject)Resources.Load("3DGame/plane")).transform.Find("Poly");
			for (int i = 1; i <= 2 && poly.Find("PolyLOD" + i) == null; i++) FlightScene.Make("PolyLOD" + i, poly, typeof(SkinnedMeshRenderer));
			foreach (string sight in new[] { "crosshair", "crosshairBomb" })
				if (poly.Find(sight).GetComponent<crossHairFadeGame>() == null) poly.Find(sight).gameObject.AddComponent<crossHairFadeGame>();
			FlightScene.Make("ArrowModel", FlightScene.Make("Arrow", GameObject.Find("Main Camera").transform, typeof(ArrowDirectToTarget)).transform, typeof(MeshRenderer));
			points();
		});
	}

	// an EnemyBuilding prefab with its box and map icon
	static GameObject Building(string name, Vector3 size, string tag = "Untagged")
	{
		GameObject go = Engine.Prefab(name);
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<EnemyBuilding>().Icon = FlightScene.Make("Icon", go.transform, typeof(SpriteRenderer));
		return go;
	}

	static GameObject Balloon()
	{
		GameObject balloon = Building("ObBalloon", new Vector3(20, 30, 20));
		FlightScene.Make("ShootPosition", balloon.transform).transform.localPosition = new Vector3(0, -20, 0);
		return balloon;
	}

	// a V formation's slots behind its leader
	static GameObject Rig(string name)
	{
		GameObject rig = Engine.Prefab(name);
		for (int i = 1; i <= 3; i++)
			foreach (int side in new[] { -1, 1 }) FlightScene.Make("Plane" + (side < 0 ? "Left" : "Right") + i, rig.transform).transform.localPosition = new Vector3(25 * i * side, 0, -25 * i);
		return rig;
	}

	// the zeppelin: three turret places on its back, its burning hull's level-of-detail meshes
	static GameObject Zeppelin()
	{
		GameObject zeppelin = Building("Zepplin", new Vector3(30, 30, 200), "planeBuildingEnemy");
		for (int i = 1; i <= 3; i++) FlightScene.Make("TurretPos" + i, zeppelin.transform).transform.localPosition = new Vector3(0, 20, 60 * i - 120);
		Transform hull = FlightScene.Make("zeppelin_sc_burn", zeppelin.transform).transform;
		for (int i = 0; i < 3; i++) FlightScene.Make("zeppelin_lod0" + i, hull, typeof(MeshRenderer));
		return zeppelin;
	}

	// the tutorials' HUD: hints, tutorial phone, look-around, slide-slip and bomb buttons
	public static void Tutorial()
	{
		FlightScene.Make("TutorialCanvas", null, typeof(Canvas));
		foreach (string hint in new[] { "PlanesInSceneAmount", "RollSwipe", "CameraDrag", "ReloadSwipe" }) FlightScene.Make(hint, null, typeof(Image));
		FlightScene.Make("LookAroundCameraButton", null, typeof(Image), typeof(Animator), typeof(LookAroundButtonReference));
		Transform shoot = FlightScene.Make("ShootButtonGUI", null).transform;
		FlightScene.Make("ReloadIcon", shoot, typeof(Image));
		FlightScene.Make("ShootIcon", shoot, typeof(Image), typeof(Animator));
		FlightScene.Make("BombButton", FlightScene.Make("BombGUI", null).transform, typeof(Image), typeof(Button), typeof(Animator), typeof(BombViewToggle));
		FlightScene.Make("SlideSlipButton", FlightScene.Make("FlyingGUI", null).transform, typeof(Image), typeof(Animator), typeof(BrakeButton));
		GameObject phone = Engine.Prefab("TutorialPhone");
		phone.AddComponent<Image>();
		phone.AddComponent<TutorialPhone>();
		Engine.RegisterResource("3DGame/Tutorial/TutorialPhone", phone);
	}

	// level dressing: music, fades, a terrain with its light maps, the intro's actors (a plane, a burning hull), the skip
	// button and the cinematic camera; the objects sleep until their inspector values are set, as in a scene
	public static void Dressing()
	{
		CommonUsedAssetCache cache = GameObject.Find("AppManager").AddComponent<CommonUsedAssetCache>();
		cache.cachedSounds = new[] { new AudioClip { name = "Song3" }, new AudioClip { name = "EngineFokker" } };
		cache.cachedTextures = new Texture[0];
		cache.cachedMeshs = new Mesh[0];
		cache.cachedFBXMeshs = new GameObject[0];
		cache.cachedMaterials = new Material[0];
		MusicManager music = GameScenes.Add<MusicManager>("Music");
		music.music = music.gameObject.AddComponent<AudioSource>();
		music.music.loop = true;
		music.levelNumbers = new int[38];
		music.levelNumbers[12] = 3;
		music.gameObject.AddComponent<PauseSoundDuringGameplay>();
		GameScenes.Add<FadeInBlack>("Black", GameScenes.Go("FadeIn").transform).gameObject.AddComponent<Image>();
		GameScenes.Add<Image>("Overlay").gameObject.AddComponent<FadeOverlay>();
		ChangeMeshLightMap ground = GameScenes.Add<MeshRenderer>("Terrain").gameObject.AddComponent<ChangeMeshLightMap>();
		ground.tag = "terrain";
		ground.texture1 = new Texture2D { name = "BelgiumWestSun" };
		ground.texture2 = new Texture2D { name = "005-MidDaySunny" };

		CutScenePlane actor = GameScenes.Add<CutScenePlane>("CutScenePlane");
		actor.current = CutScenePlane.State.Fokker;
		actor.LOD0 = GameScenes.Add<MeshRenderer>("LOD0", actor.transform).gameObject;
		actor.LOD0.AddComponent<MeshFilter>();
		actor.pilotModel = GameScenes.Go("Pilot", GameScenes.Go("Poly", actor.transform).transform);
		actor.audioEngine = actor.gameObject.AddComponent<AudioSource>();
		actor.fire = actor.gameObject.AddComponent<AudioSource>();
		actor.flamingEngine = Engine.Prefab("EngineFire");
		foreach (string pool in new[] { "ParticlePoolerSmokePlayer", "ParticlePoolerSmokeTracer" })
		{
			ObjectPooler pooler = GameScenes.Add<ObjectPooler>(pool);
			pooler.pooledObject = Engine.Prefab("Smoke");
			pooler.pooledAmount = 12;
		}
		GameObject bones = Engine.Prefab("Fokker_AIBones");
		Transform skeleton = FlightScene.Make("Bones", bones.transform).transform;
		foreach (string bone in new[] { "PropBone", "PilotSeat" }) FlightScene.Make(bone, skeleton);
		Engine.RegisterResource("3DGame/Models/Planes/Fokker/Fokker_AIBones", bones);
		Engine.RegisterResource("3DGame/Prop", Engine.Prefab("Prop"));
		CutSceneZepBurn hull = GameScenes.Add<CutSceneZepBurn>("ZeppelinHull");
		hull.gameObject.AddComponent<MeshRenderer>();
		hull.burnGoal = 1;
		hull.burnRate = 0.5f;

		GameObject.Find("Main Camera").AddComponent<AudioListener>();
		SkipCutscene skip = GameScenes.Add<SkipCutscene>("SkipCutsceneCanvas");
		skip.buttonObject = GameScenes.Add<Button>("SkipButton", skip.transform).gameObject;
		skip.buttonObject.SetActive(false);
		GameScenes.Add<CinematicCamera>("CinematicCameraButton");
		GameObject cinematic = Engine.Prefab("CinematicCamera");
		cinematic.AddComponent<Camera>();
		cinematic.AddComponent<SmoothLookAt>();
		Engine.RegisterResource("3DGame/CinematicCamera", cinematic);
		GameScenes.Wake();
	}

	// spawn points "Mission{n}{what}{i}" (AISpawn, AllySpawn, BalloonSpawn, ...) with a SpawnTypeOfPlane
	public static void Spawns(int n, string what, params Vector3[] at)
	{
		foreach (GameObject spawn in FlightScene.Places(n, what, at)) spawn.AddComponent<SpawnTypeOfPlane>();
	}

	// k places in a row across the z axis, at height y and distance z
	public static Vector3[] Row(int k, float y, float z, float gap = 40)
	{
		Vector3[] row = new Vector3[k];
		for (int i = 0; i < k; i++) row[i] = new Vector3((i - (k - 1) / 2f) * gap, y, z);
		return row;
	}

	// an air combat level: the player at 300 m heading north, ai enemies 600 m ahead, veteran allies behind
	public static void Combat(int n, int ai, int allies)
	{
		FlightScene.Points(n, new Vector3(0, 300, 0), Row(ai, 300, 600));
		Spawns(n, "AllySpawn", Row(allies, 300, -50, 200));
		for (int i = 0; i < allies; i++) GameObject.Find("Mission" + n + "AllySpawn" + i).GetComponent<SpawnTypeOfPlane>().planeDifficultyLevel = 19;
	}

	// an allied or enemy bomber formation of n + 1 bombers at "Mission{m}FormationSpawn{group}" flying the waypoints
	public static void Formation(int m, string group, int n, bool enemy, Vector3 at, params Vector3[] path)
	{
		SpawnTypeOfPlane spawn = FlightScene.Make("Mission" + m + "FormationSpawn" + group, null, typeof(SpawnTypeOfPlane)).GetComponent<SpawnTypeOfPlane>();
		spawn.transform.position = at;
		spawn.howManyPlanesForFormation = n;
		spawn.isEnemyFormation = enemy;
		for (int i = 0; i < path.Length; i++) FlightScene.Make("Mission" + m + "FlyingWaypoint" + i + group, null).transform.position = path[i];
	}

	// the player's hands: steer at the nearest enemy plane, else building (or at a target) with the arrow keys, fire when an
	// enemy is in the sights, use the health kit when low, until done
	public static void Fight(Func<bool> done, float seconds, Func<GameObject> target = null)
	{
		FlightScene.Until(() =>
		{
			GameObject me = GameObject.Find("Player"), enemy = me == null ? null : target != null ? target() : FlightScene.Planes.EnemyPlanes
				.Where(e => e.GetComponent<EnemyBuilding>() == null || !e.GetComponent<EnemyBuilding>().isInvincible)
				.OrderBy(e => e.GetComponent<PlaneMovement>() == null).ThenBy(e => Vector3.Distance(e.transform.position, me.transform.position)).FirstOrDefault();
			Vector3 aim = enemy == null ? Vector3.zero : me.transform.InverseTransformPoint(enemy.transform.position), dir = aim.normalized;
			if (enemy != null && aim.magnitude < 150 && dir.z < 0.9f && enemy.GetComponent<PlaneMovement>() == null) dir = Vector3.zero; // too close to turn in: fly on
			Input.SetKey(KeyCode.RightArrow, dir.x > 0.01f || dir.z < 0 && dir.x >= 0);
			Input.SetKey(KeyCode.LeftArrow, dir.x < -0.01f || dir.z < 0 && dir.x < 0);
			Input.SetKey(KeyCode.DownArrow, dir.y > 0.01f);
			Input.SetKey(KeyCode.UpArrow, dir.y < -0.01f);
			Input.SetKey(KeyCode.M, me != null && FlightScene.Planes.EnemyPlanes.Any(e =>
			{
				Vector3 at = me.transform.InverseTransformPoint(e.transform.position);
				return Mathf.Abs(at.x) < 4 && Mathf.Abs(at.y) < 1.2f && at.z > 0 && at.z < 500;
			}));
			Input.SetKey(KeyCode.D, me != null && me.GetComponent<PlaneMovement>().health < 8);
			return done();
		}, seconds);
		foreach (KeyCode key in new[] { KeyCode.M, KeyCode.D, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.UpArrow }) Input.SetKey(key, false);
	}
}
