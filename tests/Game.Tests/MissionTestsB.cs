using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MissionTestsB : EngineTest
{
	readonly ITestOutputHelper output;
	public MissionTestsB(ITestOutputHelper output) { this.output = output; }

	void Dump()
	{
		foreach (string e in Engine.Errors) output.WriteLine("ERR " + e);
		foreach (string e in Engine.Log) output.WriteLine("LOG " + e);
	}

	bool Upgraded;
	void Run<T>(int mission, Action layout, int frames, Func<Vector3?> aim, bool backSeat = false) where T : MonoBehaviour
	{
		if (Upgraded) foreach (string stat in new[] { "Durability", "WepondSpeed", "WepondAccuracy", "WepondDamage", "Engine" }) { SecurePlayerPrefs.SetInt("BE2C" + stat, 19); SecurePlayerPrefs.SetInt("bristol" + stat, 19); }
		MissionSceneB.Launch<T>(mission, layout);
		var t0 = DateTime.Now;
		bool ended = MissionSceneB.Play(frames, aim, backSeat);
		output.WriteLine(mission + " ended " + ended + " t=" + Time.time + " wall " + (DateTime.Now - t0) + " victory " + FlightScene.GamePlay.pauseForVictory + " over " + FlightScene.GamePlay.pauseForGameOver + " money " + FlightScene.GamePlay.moneyEarnedDuringMission + " fail " + FlightScene.GamePlay.failedMessageOnGameOverScreen.text);
		Dump();
	}

	[Fact]
	public void Scratch16() { Run<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 1500), 4000, () => MissionSceneB.Nearest("planeBuildingEnemy")); }
	[Fact]
	public void Scratch16Fail() { Run<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 600), 4000, () => null); }
	[Fact]
	public void Scratch26() { Run<Mission26GroundEnemy>(26, () => MissionSceneB.GroundEnemyLevel(26, 1500), 6000, () => MissionSceneB.Nearest("planeBuildingEnemy")); }
	[Fact]
	public void Scratch19() { Upgraded = true; Run<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 5000, 0, 1500, 1), 10000, () => MissionSceneB.Nearest("planeAI")); }
	[Fact]
	public void Scratch19Win() { Upgraded = true; Run<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 600, 0, 1500, 1), 10000, () => MissionSceneB.Nearest("planeAI")); }
	[Fact]
	public void Scratch19Fail() { Upgraded = true; Run<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 5000, -3000, 500, 19), 10000, () => new Vector3(0, 60, -100000)); }
	[Fact]
	public void Scratch32Win() { Upgraded = true; Run<Mission32GroundAlly>(32, () => MissionSceneB.GroundAllyLevel(32, 600, 0, 1500, 1), 10000, () => MissionSceneB.Nearest("planeAI")); }
	[Fact]
	public void Scratch32Fail() { Upgraded = true; Run<Mission32GroundAlly>(32, () => MissionSceneB.GroundAllyLevel(32, 5000, -3000, 500, 19), 10000, () => new Vector3(0, 60, -100000)); }
	[Fact]
	public void Diag19()
	{
		Upgraded = true;
		MissionSceneB.Launch<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 5000, -3000, 500, 19));
		for (int k = 0; k < 15; k++)
		{
			MissionSceneB.Play(100, () => new Vector3(0, 60, -100000));
			foreach (var p in GameObject.FindGameObjectsWithTag("planeAI")) { var pm = p.GetComponent<PlaneMovement>(); output.WriteLine(Time.time + " " + p.transform.position + " fwd " + p.transform.forward + " tgt " + (pm.targetPlane == null ? "-" : pm.targetPlane.name + pm.targetPlane.position)); }
			foreach (var a in GameObject.FindGameObjectsWithTag("planeBuildingAlly")) output.WriteLine("  ally " + a.transform.position + " " + a.GetComponent<EnemyBuilding>().health);
		}
		Dump();
	}
	static Vector3? UBoatAim()
	{
		foreach (Turret t in UnityEngine.Object.FindObjectsOfType<Turret>()) if (t.transform.parent.GetComponent<BoxCollider>().enabled) return t.transform.parent.position;
		GameObject ship = GameObject.Find("ShipSmall(Clone)") ?? GameObject.Find("ShipLarge(Clone)");
		return ship == null ? (Vector3?)null : ship.transform.position;
	}
	[Fact]
	public void Scratch8() { Upgraded = true; Run<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 200), 5000, UBoatAim); }
	[Fact]
	public void Scratch8Fail() { Upgraded = true; Run<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 20), 5000, () => null); }
	[Fact]
	public void Scratch14() { Upgraded = true; Run<Mission14UBoatPlanes>(14, () => MissionSceneB.UBoatLevel(14, 200), 10000, () => { var m = UnityEngine.Object.FindObjectOfType<Mission14UBoatPlanes>(); output.WriteLine(Time.time + " stage " + m.stageOfUBoat); return m.stageOfUBoat == 1 || m.stageOfUBoat == 3 ? MissionSceneB.Nearest("planeAI") : UBoatAim(); }); }
	[Fact]
	public void Diag14()
	{
		Upgraded = true;
		MissionSceneB.Launch<Mission14UBoatPlanes>(14, () => MissionSceneB.UBoatLevel(14, 200));
		var m = UnityEngine.Object.FindObjectOfType<Mission14UBoatPlanes>();
		MissionSceneB.Play(3000, () => m.stageOfUBoat == 0 ? UBoatAim() : (Vector3?)null);
		for (int k = 0; k < 60; k++)
		{
			MissionSceneB.Play(50, () => MissionSceneB.Nearest("planeAI"));
			var p = MissionSceneB.Player.transform; var t = GameObject.FindGameObjectWithTag("planeAI");
			if (t == null) break;
			var tp = t.GetComponent<PlaneMovement>();
			output.WriteLine(Time.time + " stage " + m.stageOfUBoat + " player " + p.position + " hp " + MissionSceneB.Player.health + " tgt " + t.transform.position + " d " + Vector3.Distance(p.position, t.transform.position) + " ang " + Vector3.Angle(p.forward, t.transform.position - p.position) + " tgtTarget " + (tp.targetPlane == null ? "-" : tp.targetPlane.name) + " n " + GameObject.FindGameObjectsWithTag("planeAI").Length);
		}
	}
	[Fact]
	public void Scratch11() { Upgraded = true; Run<Mission11BackSeatGunner>(11, () => MissionSceneB.BackSeatLevel(11), 10000, () => MissionSceneB.Nearest("planeAI"), true); }
	[Fact]
	public void Scratch31() { Upgraded = true; Run<Mission31BackSeatGunner>(31, () => MissionSceneB.BackSeatLevel(31), 15000, () => MissionSceneB.Nearest("planeAI"), true); }
	[Fact]
	public void ScratchContinue8()
	{
		Upgraded = true;
		MissionSceneB.Launch<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 20));
		GameObject ship = GameObject.Find("ShipSmall(Clone)");
		MissionSceneB.Play(2000, () => null);
		output.WriteLine("over " + FlightScene.GamePlay.pauseForGameOver + " " + Time.time);
		for (int i = 0; i < 400 && !FlightScene.GamePlay.pause; i++) Engine.Frame();
		output.WriteLine("paused " + FlightScene.GamePlay.pause);
		FlightScene.GamePlay.ResumeGameFromGameOver();
		Engine.Frames(50);
		GameObject ship2 = GameObject.Find("ShipSmall(Clone)");
		output.WriteLine("old " + (ship == null) + " new " + (ship2 != null) + " " + (ship2 == null ? "" : ship2.transform.position.ToString()) + " turret " + (ship2 == null ? "" : "" + ship2.transform.childCount));
		MissionSceneB.Play(2000, () => null);
		output.WriteLine("over again " + FlightScene.GamePlay.pauseForGameOver + " " + Time.time);
		Dump();
	}
	[Fact]
	public void ScratchContinue7()
	{
		Upgraded = true;
		MissionSceneB.Launch<Mission7Protect>(7, () => MissionSceneB.EscortLevel(7));
		MissionSceneB.Play(5000, () => null);
		output.WriteLine("over " + FlightScene.GamePlay.pauseForGameOver + " " + Time.time + " " + FlightScene.GamePlay.failedMessageOnGameOverScreen.text + " ally " + FlightScene.GamePlay.failedBecaseOfAlly);
		for (int i = 0; i < 400 && !FlightScene.GamePlay.pause; i++) Engine.Frame();
		FlightScene.GamePlay.ResumeGameFromGameOver();
		Engine.Frames(50);
		output.WriteLine("allies " + FlightScene.Planes.AllyPlanes.Count + " helpers " + GameObject.FindGameObjectsWithTag("planeHelpAI").Length);
		MissionSceneB.Play(5000, () => null);
		output.WriteLine("over again " + FlightScene.GamePlay.pauseForGameOver + " " + Time.time + " " + FlightScene.GamePlay.failedBecaseOfAlly);
		Dump();
	}
	[Fact]
	public void Diag7()
	{
		Upgraded = true;
		MissionSceneB.Launch<Mission7Protect>(7, () => MissionSceneB.EscortLevel(7));
		for (int k = 0; k < 12; k++)
		{
			MissionSceneB.Play(250, () => null);
			foreach (var p in GameObject.FindGameObjectsWithTag("planeAI")) { var pm = p.GetComponent<PlaneMovement>(); output.WriteLine(Time.time + " " + p.transform.position + " spd " + pm.speedOfPlane + " tgt " + (pm.targetPlane == null ? "-" : pm.targetPlane.name + pm.targetPlane.position)); }
			foreach (var a in GameObject.FindGameObjectsWithTag("planeHelpAI")) output.WriteLine("  ally " + a.transform.position + " " + a.GetComponent<PlaneMovement>().health);
		}
	}
}
