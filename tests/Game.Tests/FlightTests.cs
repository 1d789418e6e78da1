using UnityEngine;
using Xunit;

// J31/J32: flying and shooting
public class FlightTests : EngineTest
{
	[Fact]
	public void PlayerFliesForwardAndShootsDownThePlaneAhead()
	{
		FlightScene.Build(5);
		PlaneMovement player = FlightScene.Player(Vector3.zero, Quaternion.identity);
		PlaneMovement enemy = FlightScene.Plane("planeAI", new Vector3(0, 0, 120), Quaternion.identity);
		enemy.AIDifficulty = 0;
		FlightScene.Planes.PopulateListOfPlanes();
		Engine.Frame();
		Assert.Contains(enemy.gameObject, FlightScene.Planes.EnemyPlanes);

		Input.SetKey(KeyCode.M, true);
		for (int i = 0; i < 1000 && !enemy.planeDead; i++) Engine.Frame();

		Assert.True(enemy.planeDead);
		Assert.True(player.transform.position.z > 100);
		Assert.True(Vector3.Distance(Camera.main.transform.position, player.cameraFollowObject.transform.position) < 10);
		Assert.DoesNotContain(enemy.gameObject, FlightScene.Planes.EnemyPlanes);
		Assert.False(FlightScene.Planes.AreThereAnyPlanesLeft(false));
		Assert.Same(enemy.gameObject, FlightScene.Planes.LastEnemyPlaneKilled);
		Assert.Equal(1, player.GetMissionEnemyKilledStat());
		Assert.True(player.GetTotalBulletsShot() > player.bulletCountTotalClip);
		Assert.Equal(10, FlightScene.GamePlay.moneyEarnedDuringMission);
		Assert.Empty(Engine.Errors);
	}
}
