/*
 * Each case launches a mission with one of MissionSceneB's level layouts and checks what the
 * mission's script set up. It then runs MissionSceneB.Play with an aim function, which either
 * steers the pilot, turns the rear gun, or returns null to leave the plane hands off, until
 * victory or game over. Several cases relaunch the same mission with a shorter road, track or
 * limit, or a longer road, to reach the other outcome and read its reason on MissionFailedScreen.
 * When Launch finds a mission already running, it first quits to the Book, so relaunches inside
 * one case go through the game's own menu path. The continue case fails three missions in turn and
 * requires MissionSceneB.Continue to bring back fresh copies of what was lost.
 */
using System.Linq;
using CinemaDirector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J36: the back-seat gunner, ground enemies, ground allies, u-boat, train and staged ground attack missions, each on
// its representative flown to its end; slip 13: a continue after each failure it names respawns what failed
public class MissionTestsB : EngineTest
{
	static GamePlayManager Game { get { return FlightScene.GamePlay; } }
	static PlaneManager Planes { get { return FlightScene.Planes; } }
	/// <summary>
	/// The message shown on the game-over screen for the current failure.
	/// </summary>
	static string Failure { get { return GameObject.Find("MissionFailedScreen/DontGoDown/Text").GetComponent<Text>().text; } }

	[Fact]
	public void J36_TheRearGunnerShootsDownTheEnemiesComingUpBehindThePlaneFlyingItsLoop()
	{
		MissionSceneB.Launch<Mission11BackSeatGunner>(11, () => MissionSceneB.BackSeatLevel(11));
		// One frame lets the mission script turn the player into the AI-flown rear gunner before
		// it is inspected.
		Engine.Frame();
		PlaneMovement gunner = MissionSceneB.Player;
		Assert.True(gunner.isAI && gunner.aiFollowModeLoop && gunner.shootMode == 4 && gunner.transform.Find("BackSeatCamera").gameObject.activeSelf);
		Assert.Equal(4, GameObject.Find("ShootButton").GetComponent<ShootButton>().playerWepondMode);
		// Launch writes upgrade level 19 for both planes, so the bullet power must equal entry 19
		// of the damage table.
		Assert.Equal(GameObject.Find("AppManager").GetComponent<StoreUpgradeValues>().wepondDamageUpgrades[19], gunner.powerOfPlaneBullets);
		Assert.Equal(6, Planes.EnemyPlanes.Count);
		// With backSeat set, Play turns the rear gun toward the nearest enemy plane; Play returns
		// true only if the mission ended, so the second check tells victory apart from a loss.
		Assert.True(MissionSceneB.Play(5000, () => MissionSceneB.Nearest("planeAI"), true) && Game.pauseForVictory);
		Assert.Equal(6, gunner.GetMissionEnemyKilledStat());
		// Six kills match the six enemies, and the plane must still be flying its waypoint loop.
		Assert.StartsWith("Mission11FlyingWaypoint", gunner.targetCurrent.name);
		Assert.Empty(Engine.Errors);
	}

	// a leftover debug key (A) wins neither back-seat gunner mission
	[Theory]
	[InlineData(11)]
	[InlineData(31)]
	public void J36_TheAKeyDoesNotWinABackSeatGunnerMission(int mission)
	{
		// MonoBehaviour is enough here, since only the game's state is checked.
		MissionSceneB.Launch<MonoBehaviour>(mission, () => MissionSceneB.BackSeatLevel(mission));
		Engine.Frame();
		Input.SetKey(KeyCode.A, true);
		Engine.Frames(10);
		Assert.False(Game.pauseForVictory);
		Assert.NotEmpty(Planes.EnemyPlanes);
	}

	// the older back-seat gunner missions: the enemies they spawn come up behind the player's plane
	[Theory]
	[InlineData(typeof(MissionBackSeatGunner))]
	[InlineData(typeof(MissionBackSeatGunnerSpawn))]
	public void J36_TheOlderBackSeatMissionsEnemiesFollowThePlayersPlane(System.Type mission)
	{
		// The older scripts are given the pieces they look for: an Arrow under the plane
		// resource's Poly, a part under BackseatGUI, and five SpottingMissionTarget points.
		FlightScene.Build(0);
		FlightScene.Make("Arrow", ((GameObject)Resources.Load("3DGame/plane")).transform.Find("Poly"));
		FlightScene.Make("Part", FlightScene.Make("BackseatGUI", null).transform);
		MissionSceneB.Path("SpottingMissionTarget", new Vector3(0, 400, 0), new Vector3(500, 400, 0), new Vector3(500, 400, 500), new Vector3(0, 400, 500), new Vector3(0, 400, -500));
		// The script's setup is run by sending OnLevelWasLoaded directly to it.
		new GameObject("Mission").AddComponent(mission).SendMessage("OnLevelWasLoaded");
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("planeAI");
		Assert.Equal(4, enemies.Length);
		Assert.All(enemies, enemy => Assert.Same(GameObject.Find("Player"), enemy.GetComponent<PlaneMovement>().followBehindTargetFormationFlyingPlayer));
	}

	[Fact]
	public void J36_GroundEnemiesAreShotUpOnTheirRoadOrGetAwayAtItsEnd()
	{
		MissionSceneB.Launch<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 1500));
		Engine.Frame();
		GameObject[] column = Planes.SpecialPlanes.ToArray();
		// All six column units must be both enemy ground targets and planes to follow.
		Assert.True(column.Length == 6 && column.All(unit => unit.CompareTag("planeBuildingEnemy") && Planes.FollowPlanes.Contains(unit)));
		Assert.True(MissionSceneB.Play(3000, () => MissionSceneB.Nearest(Planes.SpecialPlanes)) && Game.pauseForVictory);
		Assert.Equal(60, Game.moneyEarnedDuringMission);
		// After the win every unit of the column has lost its enemy tag, which marks it as a
		// wreck.
		Assert.True(column.All(wreck => wreck.CompareTag("Untagged")));

		MissionSceneB.Launch<Mission16GroundEnemy>(16, () => MissionSceneB.GroundEnemyLevel(16, 600));
		// Hands off, the column reaches the end of its 600-unit road, and the game over is blamed
		// on the enemy getting away.
		Assert.True(MissionSceneB.Play(2000, () => null) && Game.pauseForGameOver && Game.failedBecaseEnemyGotAway);
		Assert.Equal("Enemy Got Away", Failure);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J36_GroundAlliesReachTheirRoadsEndOrAreLost()
	{
		MissionSceneB.Launch<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 500));
		Engine.Frame();
		EnemyBuilding[] column = Planes.FollowPlanes.Select(unit => unit.GetComponent<EnemyBuilding>()).ToArray();
		// Four units are expected, each tagged as an ally, not an enemy, and at health 35.
		Assert.True(column.Length == 4 && column.All(unit => unit.CompareTag("planeBuildingAlly") && !unit.isEnemy && unit.health == 35));
		Assert.True(MissionSceneB.Play(2000, () => MissionSceneB.Nearest("planeAI")) && Game.pauseForVictory);
		Assert.True(column.All(unit => Planes.AllyPlanes.Contains(unit.gameObject)));

		// on a long road the player's fire goes into the column
		MissionSceneB.Launch<Mission19GroundAlly>(19, () => MissionSceneB.GroundAllyLevel(19, 5000));
		// Aiming at the nearest ally unit makes Steer's fire key hit the column until it is lost,
		// so the failure is blamed on the allies.
		Assert.True(MissionSceneB.Play(3000, () => MissionSceneB.Nearest("planeBuildingAlly")) && Game.pauseForGameOver && Game.failedBecaseOfAlly);
		Assert.Equal("Allies Destroyed", Failure);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J36_TheUBoatLosesItsTurretThenSinksOrGetsAwayPastTheLimit()
	{
		MissionSceneB.Launch<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 200));
		Engine.Frame();
		EnemyBuilding boat = GameObject.Find("ShipSmall(Clone)").GetComponent<EnemyBuilding>();
		// The turret is the object that carries the Turret component's parent.
		GameObject turret = boat.GetComponentInChildren<Turret>().transform.parent.gameObject;
		Assert.True(boat.isInvincible && !boat.Icon.activeSelf && Planes.SpecialPlanes.Single() == boat.gameObject);
		// Play checks its until condition before it calls aim on each frame, so aim never reads
		// the destroyed turret; a destroyed Unity object compares equal to null.
		MissionSceneB.Play(2000, () => turret.transform.position, false, () => turret == null);
		// One more frame lets the boat react to losing its turret: it becomes vulnerable and its
		// icon shows.
		Engine.Frame();
		Assert.True(turret == null && !boat.isInvincible && boat.Icon.activeSelf);
		Assert.Equal("Destroy the U-Boat Before It Escapes!", GameObject.Find("MissionText").GetComponent<MissionText>().GetMissionText());
		Assert.True(MissionSceneB.Play(2000, () => boat.transform.position) && Game.pauseForVictory);
		Assert.Equal(20, Game.moneyEarnedDuringMission);

		MissionSceneB.Launch<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 20));
		// With a limit of 20, the boat passes it almost at once while the player does nothing.
		Assert.True(MissionSceneB.Play(1000, () => null) && Game.pauseForGameOver && Game.failedBecaseEnemyGotAway);
		Assert.Equal("U-Boat Got Away", Failure);
		Assert.Empty(Engine.Errors);
	}

	// the waves of planes are shot down by the player's fire, shortened (air combat is its own kind)
	static Cutscene ClearTheWaves()
	{
		// One frame first, so that the first wave's planes are in the enemy list.
		Engine.Frame();
		// The loop runs over a copy, so it does not depend on whether Hit changes the enemy list;
		// 1000 damage per plane clears the wave at once.
		foreach (GameObject plane in Planes.EnemyPlanes.ToArray()) plane.GetComponent<PlaneMovement>().Hit(MissionSceneB.Player.gameObject, 1000, "regular");
		Cutscene intro = GameObject.Find("Mission36_Intro_Train").GetComponent<Cutscene>();
		// Waits for the train intro to begin, which happens once the waves are gone.
		FlightScene.Until(() => intro.isPlaying, 1);
		return intro;
	}

	[Fact]
	public void J36_AfterTheWavesTheTrainLosesItsGunAndAmmoCartsAndItsEngineOrGetsAway()
	{
		// The train's root is taken as the parent of the mission's first cart.
		Transform train = MissionSceneB.Launch<Mission36Train>(36, () => MissionSceneB.TrainLevel(36, 3000)).allTrainCarts[0].transform.parent;
		Assert.False(train.gameObject.activeSelf);
		Cutscene intro = ClearTheWaves();
		EnemyBuilding engine = train.Find("GroundEnemyLead").GetComponent<EnemyBuilding>();
		Assert.True(train.gameObject.activeSelf && MissionSceneB.Player.pause && engine.isInvincible);
		// Only the three carts are attackable at first; the engine stays invincible until later.
		Assert.Equal(new[] { "GroundEnemy3", "GroundEnemy6", "GroundEnemy9" }, Planes.SpecialPlanes.Select(cart => cart.name).OrderBy(n => n));
		// the intro's end gives the plane back (its timeline is not rebuilt here)
		FlightScene.Until(() => !intro.isPlaying, 5);
		// The unpause is sent by hand once the intro has ended.
		Game.SendPauseToAllObjects(false);
		string[] carts = { "GroundEnemy6", "GroundEnemy9", "GroundEnemy3", "GroundEnemyLead" };
		// First skips every cart that has lost its enemy tag, so the player works through the gun
		// carts 6 and 9, then the ammo cart 3, then the engine.
		Assert.True(MissionSceneB.Play(4000, () => MissionSceneB.First(carts.Select(cart => "BigTrain(Clone)/" + cart).ToArray())) && Game.pauseForVictory);
		Assert.True(engine.CompareTag("Untagged") && GameObject.Find("Turret(Clone)") == null);

		MissionSceneB.Launch<Mission36Train>(36, () => MissionSceneB.TrainLevel(36, 600));
		intro = ClearTheWaves();
		FlightScene.Until(() => !intro.isPlaying, 5);
		Game.SendPauseToAllObjects(false);
		// On a 600-unit track, hands off, the train gets away.
		Assert.True(MissionSceneB.Play(2000, () => null) && Game.pauseForGameOver);
		Assert.Equal("Train Got Away", Failure);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J36_TheAerodromeFallsInStagesGunsThenEachGroupOfBuildings()
	{
		Mission28Aerodrome mission = MissionSceneB.Launch<Mission28Aerodrome>(28, () => MissionSceneB.AerodromeLevel(28));
		Engine.Frame();
		EnemyBuilding[] hangars = GameObject.Find("Mission28BossPart1").GetComponentsInChildren<EnemyBuilding>();
		// Four targets are attackable at the start, while the first group of hangars is invincible
		// with its icons hidden.
		Assert.True(Planes.SpecialPlanes.Count == 4 && hangars.All(hangar => hangar.isInvincible && !hangar.Icon.activeSelf));
		MissionSceneB.Play(3000, () => MissionSceneB.Nearest(Planes.SpecialPlanes), false, () => mission.stageOfAerodrome == 2);
		// At stage 2 the first hangars are vulnerable and have joined the targets.
		Assert.True(hangars.All(hangar => !hangar.isInvincible && Planes.SpecialPlanes.Contains(hangar.gameObject)));
		Assert.True(MissionSceneB.Play(3000, () => MissionSceneB.Nearest(Planes.SpecialPlanes)) && Game.pauseForVictory);
		// The win leaves the aerodrome at stage 4.
		Assert.Equal(4, mission.stageOfAerodrome);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Slip13_ContinueRespawnsTheEscapedUBoatTheLostBombersAndTheShotDownGunnersPlane()
	{
		MissionSceneB.Launch<Mission8UBoat>(8, () => MissionSceneB.UBoatLevel(8, 20));
		GameObject boat = GameObject.Find("ShipSmall(Clone)");
		Assert.True(MissionSceneB.Play(1000, () => null) && Game.failedBecaseEnemyGotAway);
		// Continue waits for the game-over pause and then resumes from it.
		MissionSceneB.Continue();
		GameObject again = GameObject.Find("ShipSmall(Clone)");
		// The old boat is destroyed and a new one spawned, whose turret is again an enemy plane.
		Assert.True(boat == null && again != null && Planes.EnemyPlanes.Contains(again.GetComponentInChildren<Turret>().transform.parent.gameObject));
		Assert.Equal(new[] { again }, Planes.SpecialPlanes);
		Assert.False(Game.failedBecaseEnemyGotAway);
		// The failure flag is cleared, and the respawned boat escapes again when left alone.
		Assert.True(MissionSceneB.Play(1000, () => null) && Game.failedBecaseEnemyGotAway);

		// the bombers lost to their attackers' fire, shortened
		MissionSceneB.Launch<Mission7Protect>(7, () => MissionSceneB.EscortLevel(7));
		Engine.Frame();
		GameObject[] bombers = GameObject.FindGameObjectsWithTag("planeHelpAI");
		Assert.Equal(3, bombers.Length);
		// Each bomber takes 1000 damage from the first enemy, so all three are lost in one frame.
		foreach (GameObject bomber in bombers) bomber.GetComponent<PlaneMovement>().Hit(Planes.EnemyPlanes[0], 1000, "regular");
		Engine.Frame();
		Assert.True(Game.failedBecaseOfAlly);
		Assert.Equal("Allies Destroyed", Failure);
		MissionSceneB.Continue();
		GameObject[] escort = GameObject.FindGameObjectsWithTag("planeHelpAI");
		// Three new bombers, none of them the old objects, are allies again, and 100 frames pass
		// with no new failure.
		Assert.True(escort.Length == 3 && escort.All(bomber => !bombers.Contains(bomber) && Planes.AllyPlanes.Contains(bomber)));
		Engine.Frames(100);
		Assert.False(Game.failedBecaseOfAlly || Game.pauseForGameOver);

		MissionSceneB.Launch<Mission11BackSeatGunner>(11, () => MissionSceneB.BackSeatLevel(11));
		GameObject gunner = GameObject.Find("Player");
		// Hands off, the rear gunner's plane is shot down.
		Assert.True(MissionSceneB.Play(2000, () => null) && gunner.GetComponent<PlaneMovement>().planeDead);
		MissionSceneB.Continue();
		PlaneMovement respawned = MissionSceneB.Player;
		// The dead player object is gone, and its replacement is again the AI-flown rear gunner,
		// now counted among the allies.
		Assert.True(gunner == null && respawned.isAI && respawned.shootMode == 4 && respawned.transform.Find("BackSeatCamera").gameObject.activeSelf);
		Assert.Contains(respawned.gameObject, Planes.AllyPlanes);
		MissionSceneB.Play(1000, () => MissionSceneB.Nearest("planeAI"), true, () => respawned.GetMissionEnemyKilledStat() > 0);
		// Play stops at the first kill, so the count is exactly one.
		Assert.Equal(1, respawned.GetMissionEnemyKilledStat());
		Assert.Empty(Engine.Errors);
	}
}
