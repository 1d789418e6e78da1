using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J36 the campaign missions (kinds A), J37 level dressing
public class MissionTests : EngineTest
{
	static GamePlayManager Play { get { return FlightScene.GamePlay; } }
	static PlaneManager Planes { get { return FlightScene.Planes; } }
	static bool Ended() { return Play.pauseForVictory || Play.pauseForGameOver; }

	[Fact]
	public void AirCombat12_TheEnemiesAreShotDownThenTheEmptyWaveEndsTheMission()
	{
		PlaneMovement player = MissionScene.Launch(12, () => MissionScene.Combat(12, 6, 2));
		Assert.NotNull(GameObject.Find("AppManager").GetComponent<Mission12Combat>());
		Assert.Equal(6, Planes.EnemyPlanes.Count);
		Assert.Equal(3, Planes.AllyPlanes.Count);
		Assert.Equal("Defeat the Enemy Aircraft", GameObject.Find("MissionText").GetComponent<MissionText>().GetMissionText());
		MissionScene.Fight(Ended, 120);
		Console.WriteLine(Time.time + " kills " + player.GetMissionEnemyKilledStat() + " allies " + FlightScene.Planes.AllyPlanes.Count + " dead " + player.planeDead);
		Assert.True(Play.pauseForVictory);
		Assert.Equal("NewWaveAnimation", GameObject.Find("EnemyUI").GetComponent<Animator>().state);
		foreach (string e in Engine.Errors) Console.WriteLine("ERR " + e);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Balloons30_TheBalloonsAndTheirGunsFallWithThePlanes()
	{
		PlaneMovement player = MissionScene.Launch(30, () =>
		{
			MissionScene.Combat(30, 8, 3);
			MissionScene.Spawns(30, "BalloonSpawn", new Vector3(-30, 250, 1500), new Vector3(30, 250, 1500));
		});
		Assert.Equal(10, Planes.EnemyPlanes.Count);
		MissionScene.Fight(Ended, 200);
		Console.WriteLine(Time.time + " kills " + player.GetMissionEnemyKilledStat() + " allies " + FlightScene.Planes.AllyPlanes.Count + " dead " + player.planeDead);
		Assert.True(Play.pauseForVictory);
		foreach (string e in Engine.Errors) Console.WriteLine("ERR " + e);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Zeppelin4_ItsGunsFallThenItsGasPocketsCanBeShot()
	{
		PlaneMovement player = MissionScene.Launch(4, () =>
		{
			FlightScene.Points(4, new Vector3(0, 300, 0));
			FlightScene.Make("Mission4ZepplinSpawn", null).transform.position = new Vector3(0, 200, 700);
			MissionScene.Spawns(4, "ZepplinDummySpawn", new Vector3(-2000, 300, 3000), new Vector3(2000, 300, 3000));
		});
		EnemyBuilding zeppelin = GameObject.Find("Zepplin(Clone)").GetComponent<EnemyBuilding>();
		Assert.Equal(4, Planes.EnemyPlanes.Count);
		Assert.True(zeppelin.isInvincible);
		MissionScene.Fight(() => !zeppelin.isInvincible || Ended(), 120);
		Console.WriteLine(Time.time + " kills " + player.GetMissionEnemyKilledStat() + " dead " + player.planeDead+ " hp " + player.health);
		Assert.Equal("Shoot the Zeppelin’s Gas Pockets", GameObject.Find("MissionText").GetComponent<MissionText>().GetMissionText());
		MissionScene.Fight(Ended, 120);
		Console.WriteLine(Time.time + " kills " + player.GetMissionEnemyKilledStat() + " dead " + player.planeDead+ " hp " + player.health);
		Assert.True(Play.pauseForVictory);
		foreach (string e in Engine.Errors) Console.WriteLine("ERR " + e);
		Assert.Empty(Engine.Errors);
	}
}
