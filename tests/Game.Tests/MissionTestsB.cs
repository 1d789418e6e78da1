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
	}

	void Run<T>(int mission, Action layout, int frames, Func<Vector3?> aim, bool backSeat = false) where T : MonoBehaviour
	{
		var t0 = DateTime.Now;
		MissionSceneB.Launch<T>(mission, layout);
		var t1 = DateTime.Now;
		bool ended = MissionSceneB.Play(frames, aim, backSeat);
		output.WriteLine(mission + " ended " + ended + " t=" + Time.time + " launch " + (t1 - t0) + " wall " + (DateTime.Now - t1) + " victory " + FlightScene.GamePlay.pauseForVictory + " over " + FlightScene.GamePlay.pauseForGameOver + " money " + FlightScene.GamePlay.moneyEarnedDuringMission + " fail " + FlightScene.GamePlay.failedMessageOnGameOverScreen.text);
		Dump();
	}

	static Vector3? UBoatAim()
	{
		foreach (Turret t in UnityEngine.Object.FindObjectsOfType<Turret>()) if (t.transform.parent.GetComponent<BoxCollider>().enabled) return t.transform.parent.position;
		GameObject ship = GameObject.Find("ShipSmall(Clone)") ?? GameObject.Find("ShipLarge(Clone)");
		return ship == null ? (Vector3?)null : ship.transform.position;
	}

	[Fact] public void S16() { Run<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 1500), 4000, () => MissionSceneB.Nearest("planeBuildingEnemy")); }
	[Fact] public void S16Fail() { Run<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 600), 4000, () => null); }
	[Fact] public void S26() { Run<Mission26GroundEnemy>(26, () => MissionSceneB.GroundEnemyLevel(26, 1500), 6000, () => MissionSceneB.Nearest("planeBuildingEnemy")); }
	[Fact] public void S19() { Run<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 500), 4000, () => MissionSceneB.Nearest("planeAI")); }
	[Fact] public void S19Fail() { Run<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 5000), 4000, () => MissionSceneB.Nearest("planeBuildingAlly")); }
	[Fact] public void S32() { Run<Mission32GroundAlly>(32, () => MissionSceneB.GroundAllyLevel(32, 500), 4000, () => MissionSceneB.Nearest("planeAI")); }
	[Fact] public void S8() { Run<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 200), 5000, UBoatAim); }
	[Fact] public void S8Fail() { Run<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 20), 5000, () => null); }
	[Fact] public void S11() { Run<Mission11BackSeatGunner>(11, () => MissionSceneB.BackSeatLevel(11), 10000, () => MissionSceneB.Nearest("planeAI"), true); }
	[Fact] public void S31() { Run<Mission31BackSeatGunner>(31, () => MissionSceneB.BackSeatLevel(31), 15000, () => MissionSceneB.Nearest("planeAI"), true); }
	[Fact] public void D16()
	{
		MissionSceneB.Launch<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 1500));
		for (int k = 0; k < 40; k++)
		{
			MissionSceneB.Play(50, () => MissionSceneB.Nearest("planeBuildingEnemy"));
			var p = MissionSceneB.Player;
			RaycastHit h; bool hit = Physics.Raycast(p.transform.position, p.transform.forward, out h, 1000);
			output.WriteLine(Time.time + " " + p.transform.position + " fwd " + p.transform.forward + " aim " + MissionSceneB.Nearest("planeBuildingEnemy") + " shots " + p.GetTotalBulletsShot() + " acc " + p.GetMissionAccuracyStat() + " ray " + (hit ? h.collider.name + " " + h.distance : "-") + " M " + Input.GetKey(KeyCode.M) + " pause " + p.pause + " reload " + p.reloadingGun);
		}
		Dump();
	}
	[Fact] public void S36() { Run<Mission36Train>(36, () => MissionSceneB.TrainLevel(36, 3000), 15000, () => { var m = UnityEngine.Object.FindObjectOfType<Mission36Train>(); return MissionSceneB.Nearest("planeAI") ?? MissionSceneB.Nearest("planeBuildingEnemy"); }); output.WriteLine("planes " + GameObject.FindGameObjectsWithTag("planeAI").Length + " player " + MissionSceneB.Player.pause + " gunoff " + MissionSceneB.Player.turnOffGun); }
	[Fact] public void D36()
	{
		MissionSceneB.Launch<Mission36Train>(36, () => MissionSceneB.TrainLevel(36, 3000));
		for (int k = 0; k < 60; k++)
		{
			MissionSceneB.Play(50, () => MissionSceneB.Nearest("planeAI"));
			var p = MissionSceneB.Player; if (p == null) break;
			var a = MissionSceneB.Nearest("planeAI"); if (a == null) break;
			Vector3 local = Quaternion.Inverse(p.transform.rotation) * (a.Value - p.transform.position);
			output.WriteLine(Time.time + " p " + p.transform.position + " hp " + p.health + " local " + local + " n " + GameObject.FindGameObjectsWithTag("planeAI").Length + " shots " + p.GetTotalBulletsShot() + " acc " + p.GetMissionAccuracyStat());
		}
	}
	[Fact] public void D36b()
	{
		var t0 = DateTime.Now;
		Mission36Train m = MissionSceneB.Launch<Mission36Train>(36, () => MissionSceneB.TrainLevel(36, 3000));
		var cut = GameObject.Find("Mission36_Intro_Train").GetComponent<CinemaDirector.Cutscene>();
		Engine.Frame();
		foreach (GameObject plane in FlightScene.Planes.EnemyPlanes.ToArray()) plane.GetComponent<PlaneMovement>().Hit(MissionSceneB.Player.gameObject, 1000, "regular");
		FlightScene.Until(() => cut.isPlaying, 5);
		output.WriteLine(Time.time + " planes done " + (DateTime.Now - t0) + " player paused " + MissionSceneB.Player.pause);
		FlightScene.Until(() => !cut.isPlaying, 5);
		MissionSceneB.Player.SendMessage("isPaused", false);
		for (int k = 0; k < 40; k++) {
		MissionSceneB.Play(50, () => MissionSceneB.First("BigTrain(Clone)/GroundEnemy6", "BigTrain(Clone)/GroundEnemy9", "BigTrain(Clone)/GroundEnemy3", "BigTrain(Clone)/GroundEnemyLead"));
		var p = MissionSceneB.Player; var a = MissionSceneB.First("BigTrain(Clone)/GroundEnemy6", "BigTrain(Clone)/GroundEnemy9", "BigTrain(Clone)/GroundEnemy3", "BigTrain(Clone)/GroundEnemyLead");
		if (a == null || FlightScene.GamePlay.pauseForVictory || FlightScene.GamePlay.pauseForGameOver) break;
		output.WriteLine(Time.time + " p " + p.transform.position + " fwd " + p.transform.forward + " hp " + p.health + " aim " + a + " local " + (Quaternion.Inverse(p.transform.rotation) * (a.Value - p.transform.position)) + " shots " + p.GetTotalBulletsShot() + " pause " + p.pause + " specials " + FlightScene.Planes.SpecialPlanes.Count);
		}
		output.WriteLine(Time.time + " end " + (DateTime.Now - t0) + " victory " + FlightScene.GamePlay.pauseForVictory + " over " + FlightScene.GamePlay.failedMessageOnGameOverScreen.text + " money " + FlightScene.GamePlay.moneyEarnedDuringMission);
		Dump();
	}
	[Fact] public void S28() { Run<Mission28Aerodrome>(28, () => MissionSceneB.AerodromeLevel(28), 10000, () => { var m = UnityEngine.Object.FindObjectOfType<Mission28Aerodrome>(); return MissionSceneB.Nearest(FlightScene.Planes.SpecialPlanes); }); output.WriteLine("stage " + UnityEngine.Object.FindObjectOfType<Mission28Aerodrome>().stageOfAerodrome); }
}
