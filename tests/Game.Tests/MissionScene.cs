using System;
using UnityEngine;

// The campaign missions' own scene objects and prefabs (spawn points, formations, zeppelin, balloons, tutorial HUD),
// laid into FlightScene's level, and the player's hands in a fight.
public static class MissionScene
{
	// the mission launched as the game runs it (FlightScene.Launch), its level laid out by points, flown in a BE2C
	// upgraded all but its engine
	public static PlaneMovement Launch(int n, Action points)
	{
		return FlightScene.Launch(n, () =>
		{
			foreach (string stat in new[] { "Durability", "WepondSpeed", "WepondAccuracy", "WepondDamage" }) SecurePlayerPrefs.SetInt("BE2C" + stat, 19);
			Ensure("MissionTextGoal", typeof(RectTransform));
			points();
		});
	}

	static GameObject Ensure(string name, params Type[] components)
	{
		return GameObject.Find(name) ?? FlightScene.Make(name, null, components);
	}

	// spawn points "Mission{n}{what}{i}" (AISpawn, AllySpawn, BalloonSpawn, ...) with a SpawnTypeOfPlane
	public static void Spawns(int n, string what, params Vector3[] at)
	{
		for (int i = 0; i < at.Length; i++) FlightScene.Make("Mission" + n + what + i, null, typeof(SpawnTypeOfPlane)).transform.position = at[i];
	}

	// k places in a row across the z axis, at height y and distance z
	public static Vector3[] Row(int k, float y, float z, float gap = 40)
	{
		Vector3[] row = new Vector3[k];
		for (int i = 0; i < k; i++) row[i] = new Vector3((i - (k - 1) / 2f) * gap, y, z);
		return row;
	}

	// an air combat level: the player at 300 m heading north, ai enemies 600 m ahead, allies behind
	public static void Combat(int n, int ai, int allies)
	{
		FlightScene.Points(n, new Vector3(0, 300, 0), Row(ai, 300, 600));
		Spawns(n, "AllySpawn", Row(allies, 300, -50, 200));
	}

	// the player's hands: steer at the nearest enemy with the arrow keys and fire when it is in the sights, until done
	public static void Fight(Func<bool> done, float seconds)
	{
		FlightScene.Until(() =>
		{
			GameObject me = GameObject.Find("Player"), enemy = me == null ? null : FlightScene.Planes.GetClosestPlaneTarget(true, me);
			Vector3 aim = enemy == null ? Vector3.zero : me.transform.InverseTransformPoint(enemy.transform.position), dir = aim.normalized;
			Input.SetKey(KeyCode.RightArrow, dir.x > 0.01f);
			Input.SetKey(KeyCode.LeftArrow, dir.x < -0.01f);
			Input.SetKey(KeyCode.DownArrow, dir.y > 0.01f);
			Input.SetKey(KeyCode.UpArrow, dir.y < -0.01f);
			Input.SetKey(KeyCode.M, dir.z > 0.995f && aim.z < 500);
			if (Time.frameCount % 250 == 0) Console.WriteLine(Time.time + " enemies " + FlightScene.Planes.EnemyPlanes.Count + " allies " + FlightScene.Planes.AllyPlanes.Count + (me == null ? "" : " hp " + me.GetComponent<PlaneMovement>().health + " pos " + me.transform.position + " aim " + aim));
			return done();
		}, seconds);
		foreach (KeyCode key in new[] { KeyCode.M, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.UpArrow }) Input.SetKey(key, false);
	}
}
