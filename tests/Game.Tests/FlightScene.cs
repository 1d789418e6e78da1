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
}
