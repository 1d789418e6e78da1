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
}
