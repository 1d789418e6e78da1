/*
 * Each case launches one campaign mission through MissionScene with a level built in its layout
 * action, then checks the enemies, allies and objective text that the mission's script set up.
 * Most cases then let MissionScene.Fight fly the player, or FlightScene.Until wait hands off,
 * until the game pauses for victory or game over, and then check which outcome it was. The Theory
 * cases run both outcomes of the missions that can be won or lost. Every case ends by requiring
 * that the engine logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J36 the campaign missions (kinds A), J37 level dressing
public class MissionTests : EngineTest
{
	/// <summary>
	/// Read through FlightScene on every access rather than kept in a field, so after a launch they
	/// reach the managers of the level now running.
	/// </summary>
	static GamePlayManager Play { get { return FlightScene.GamePlay; } }
	static PlaneManager Planes { get { return FlightScene.Planes; } }
	/// <summary>
	/// True once the game has paused for either outcome; it is the stop condition handed to Fight
	/// and Until.
	/// </summary>
	static bool Ended() { return Play.pauseForVictory || Play.pauseForGameOver; }
	static string Text { get { return Find<MissionText>("MissionText").GetMissionText(); } }
	/// <summary>
	/// GameObject.Find returns null for a missing name, so a missing object shows up here as a
	/// NullReferenceException, not as a failed assertion.
	/// </summary>
	static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	// hold a key for some seconds, let go, then wait
	static void Hold(KeyCode key, float seconds, float after = 0)
	{
		// The key counts as held for the whole span, then is released so that the trailing wait
		// runs with no input; Hold(KeyCode.DownArrow, 0.5f, 3) holds for half a second and then
		// idles for three.
		Input.SetKey(key, true);
		Engine.RunSeconds(seconds);
		Input.SetKey(key, false);
		Engine.RunSeconds(after);
	}

	[Fact]
	public void AirCombat12_TheEnemiesAreShotDownThenTheEmptyWaveEndsTheMission()
	{
		MissionScene.Launch(12, () => MissionScene.Combat(12, 6, 2));
		Assert.NotNull(Find<Mission12Combat>("AppManager"));
		Assert.Equal(6, Planes.EnemyPlanes.Count);
		Assert.Equal(3, Planes.AllyPlanes.Count);
		Assert.Equal("Defeat the Enemy Aircraft", Text);
		// Fight stops as soon as Ended returns true or when its limit runs out, so the victory
		// assertion below is what catches a run that timed out.
		MissionScene.Fight(Ended, 120);
		Assert.True(Play.pauseForVictory);
		// The win is checked together with the enemy UI's animator standing in NewWaveAnimation,
		// the state that the empty wave leaves it in.
		Assert.Equal("NewWaveAnimation", Find<Animator>("EnemyUI").state);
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
		// Every turret in the scene, on the balloons as well as elsewhere, must already be aimed
		// at the player's plane before any shot is fired.
		Assert.All(UnityEngine.Object.FindObjectsOfType<Turret>(), gun => Assert.Same(player.gameObject, gun.targetObject));
		MissionScene.Fight(Ended, 200);
		Assert.True(Play.pauseForVictory);
		// After the victory no balloon clone remains in the scene.
		Assert.Null(GameObject.Find("ObBalloon(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Zeppelin4_ItsGunsFallThenItsGasPocketsCanBeShot()
	{
		MissionScene.Launch(4, () =>
		{
			FlightScene.Points(4, new Vector3(0, 300, 0));
			FlightScene.Make("Mission4ZepplinSpawn", null).transform.position = new Vector3(0, 200, 700);
			MissionScene.Spawns(4, "ZepplinDummySpawn", new Vector3(-2000, 300, 3000), new Vector3(2000, 300, 3000));
		});
		EnemyBuilding zeppelin = Find<EnemyBuilding>("Zepplin(Clone)");
		Assert.Equal(4, Planes.EnemyPlanes.Count);
		Assert.True(zeppelin.isInvincible);
		// The first fight ends once the zeppelin loses its invincibility, which happens after its
		// guns fall; Ended is also accepted so that a loss does not run out the whole limit.
		MissionScene.Fight(() => !zeppelin.isInvincible || Ended(), 120);
		Assert.Equal("Shoot the Zeppelin’s Gas Pockets", Text);
		MissionScene.Fight(Ended, 120);
		Assert.True(Play.pauseForVictory);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Tutorial1_EachControlIsTriedInTurnThenTheFlightToTheBarnEndsIt()
	{
		PlaneMovement player = MissionScene.Launch(1, () =>
		{
			FlightScene.Points(1, new Vector3(0, 300, 0));
			MissionScene.Tutorial();
			GameObject barn = FlightScene.Make("BarracksATutorial", null, typeof(LODGroup), typeof(MeshRenderer));
			FlightScene.Make("BarracksA_LOD1", barn.transform, typeof(MeshRenderer));
			barn.transform.position = new Vector3(0, 200, 1500);
		});
		// One frame lets the tutorial start its first step and set the text before it is read.
		Engine.Frame();
		Assert.Equal("Turn to Bank Left and Right", Text);
		Assert.Equal("LeftRight", Find<TutorialPhone>("TutorialPhone(Clone)").tutorialPlaneMode);
		// Each step follows the same pattern: the asked-for control is tried, "Great" or the next
		// hint appears, and the waits cover the delay before the next prompt. The arrow keys stand
		// in for tilting the phone.
		Hold(KeyCode.LeftArrow, 0.5f);
		Assert.Equal("Great", Text);
		Engine.RunSeconds(3);
		Assert.Equal("Tilt to Climb and Dive", Text);
		Hold(KeyCode.DownArrow, 0.5f, 3);
		Assert.Equal("If needed, You can Adjust your Sensitivity when Paused in the Options Menu", Text);
		Engine.RunSeconds(6);
		Assert.Equal("Swipe to Roll, use this to Evade Enemy Fire and Flip Over when Upside Down", Text);
		// A short Z press counts as the swipe to roll.
		Hold(KeyCode.Z, 0.1f, 4);
		Assert.Equal("Press and Hold the Camera Button", Text);
		LookAroundButtonReference look = Find<LookAroundButtonReference>("LookAroundCameraButton");
		// The camera button is driven through its own down and up handlers, and the drag hint
		// appears only while it is held.
		look.LocalButtonDown();
		Engine.RunSeconds(1);
		Assert.Equal("Drag on the Camera Button to Look Around", Text);
		look.LocalButtonUp();
		Engine.RunSeconds(3.5f);
		Assert.Equal("Press and Hold the Slide Slip Button to Slow Down", Text);
		Hold(KeyCode.V, 1, 3.5f);
		Assert.Equal("Fly to the Barn", Text);
		Assert.False(Ended());
		// The last step ends only at the barn, so the victory must leave the player within 100
		// units of the barn's position at (0, 200, 1500) and pay 10.
		MissionScene.Fight(Ended, 60);
		Assert.True(Play.pauseForVictory);
		Assert.True(Vector3.Distance(player.transform.position, new Vector3(0, 200, 1500)) < 100);
		Assert.Equal(10, Play.moneyEarnedDuringMission);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Formation3_TheFormationIsFollowedToTheEndOfItsPath()
	{
		PlaneMovement player = MissionScene.Launch(3, () =>
		{
			FlightScene.Points(3, new Vector3(0, 300, -2000));
			FlightScene.Make("Mission3FormationSpawn", null).transform.position = new Vector3(0, 300, 0);
			MissionScene.Spawns(3, "FlyingWaypoint", new Vector3(0, 300, 500), new Vector3(300, 300, 1000));
		});
		// The leader and the detection box are captured before flying, because the trigger
		// messages below need them on every frame.
		GameObject leader = GameObject.FindWithTag("PlaneLeader"), box = GameObject.Find("FormationDecectionBox(Clone)");
		Assert.Equal(5, Planes.FollowPlanes.Count - 1);
		Assert.Equal("Stay Behind the Formation", Text);
		Input.SetKey(KeyCode.Y, true); // a leftover debug key completes nothing
		Engine.Frame();
		Input.SetKey(KeyCode.Y, false);
		Assert.False(Ended());
		Assert.Same(leader, Find<ArrowDirectToTarget>("Main Camera/Arrow").target);
		Collider body = player.transform.Find("Poly/PolyShootCollider").GetComponent<Collider>();
		MissionScene.Fight(() =>
		{
			// Each frame the stop condition also feeds the box its trigger: OnTriggerStay when a
			// radius-1 sphere around the player overlaps the box's collider, otherwise
			// OnTriggerExit, always with the player's shoot collider as the argument. Fight is
			// given the leader to fly after.
			box.SendMessage(Physics.OverlapSphere(player.transform.position, 1).Contains(box.GetComponent<Collider>()) ? "OnTriggerStay" : "OnTriggerExit", body);
			return Ended();
		}, 60, () => leader);
		Assert.True(Play.pauseForVictory);
		Assert.True(Play.moneyEarnedDuringMission > 0);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Escort7_TheEnemiesAreShotDownOrTheBombersAreLost(bool fight)
	{
		MissionScene.Launch(7, () =>
		{
			// With fight the player starts 100 units behind the formation's start; otherwise 3000
			// units back, too far to reach the enemies in time.
			FlightScene.Points(7, new Vector3(0, 300, fight ? -100 : -3000), MissionScene.Row(3, 300, -400));
			// The count asserted below follows this argument: 2 gives four allies, 0 gives two.
			MissionScene.Formation(7, "", fight ? 2 : 0, false, new Vector3(0, 300, 0), new Vector3(0, 300, 3000), new Vector3(0, 300, 6000));
			// All three enemy spawns are set to attack the followed planes, so when the player
			// stays away the bombers are lost.
			for (int i = 0; i < 3; i++) GameObject.Find("Mission7AISpawn" + i).GetComponent<SpawnTypeOfPlane>().attackFollowObjects = true;
		});
		Assert.Equal(fight ? 4 : 2, Planes.AllyPlanes.Count);
		Assert.Equal("Protect the Allied Bombers", Text);
		if (fight) MissionScene.Fight(Ended, 120);
		else FlightScene.Until(Ended, 60);
		// Exactly one outcome must hold: a victory with an empty failure message, or a loss blamed
		// on the allies with "Allies Destroyed".
		Assert.Equal(fight, Play.pauseForVictory);
		Assert.Equal(!fight, Play.failedBecaseOfAlly);
		Assert.Equal(fight ? "" : "Allies Destroyed", Play.failedMessageOnGameOverScreen.text);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Bombers22_TheBombersAreShotDownOrEscapeAtTheEndOfTheirPath(bool fight)
	{
		MissionScene.Launch(22, () =>
		{
			FlightScene.Points(22, new Vector3(0, 300, 0));
			FlightScene.Make("Directional light", null, typeof(Light));
			MissionScene.Spawns(22, "AllySpawn", MissionScene.Row(2, 300, -50, 200));
			// Without fight the path ends at z = 1000 instead of 5000, so the bombers reach its
			// end quickly while the player does nothing.
			MissionScene.Formation(22, "", 0, true, new Vector3(0, 300, 500), new Vector3(0, 300, fight ? 5000 : 1000));
		});
		Assert.Equal(7, Planes.EnemyPlanes.Count);
		Assert.Equal("Destroy the Bombers", Text);
		if (fight) MissionScene.Fight(Ended, 120);
		else FlightScene.Until(Ended, 60);
		Assert.Equal(fight, Play.pauseForVictory);
		// Left alone, the bombers reach their path's end and the game over is blamed on the enemy
		// getting away.
		Assert.Equal(!fight, Play.failedBecaseEnemyGotAway);
		Assert.Equal(fight ? "" : "Enemy Bomber Escaped", Play.failedMessageOnGameOverScreen.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Dressing37_SkyMusicFadesAndTheIntrosActorsRunInAMissionLevel()
	{
		PlaneMovement player = MissionScene.Launch(12, () => { MissionScene.Combat(12, 6, 2); MissionScene.Dressing(); });
		// One frame lets the dressing set up fog, sun, terrain and music before they are checked.
		Engine.Frame();
		Assert.Equal(new Color(0.49f, 0.58f, 0.64f, 1f), RenderSettings.fogColor);
		Assert.Equal(1.37f, Find<Light>("Sun").intensity);
		Assert.Equal("BelgiumWestSun", Find<Renderer>("Terrain").materials[1].mainTexture.name);
		AudioSource music = Find<MusicManager>("Music").music;
		Assert.Equal("Song3", music.clip.name);
		// The music is started by hand, so the pause check further down has something playing to
		// stop.
		music.Play();

		// the intro's timeline: the skip button, the actors' events, then a skip
		CinemaDirector.Cutscene intro = Find<CinemaDirector.Cutscene>("Mission12_Intro");
		Assert.True(intro.isPlaying);
		SkipCutscene skip = Find<SkipCutscene>("SkipCutsceneCanvas");
		// The skip button is enabled for this intro's object; while the intro plays the main
		// camera is off.
		skip.SetSkipCutSceneButtonEnabled(intro.gameObject);
		Assert.True(skip.buttonObject.activeSelf);
		Assert.False(Find<Camera>("Main Camera").enabled);
		GameObject actor = GameObject.Find("CutScenePlane");
		// These messages are the events an intro timeline would send to its actors: plane type,
		// engine fire, gun burst, and hull burning.
		actor.SendMessage("setTypeOfPlane", "Fokker");
		actor.SendMessage("EngineFire");
		actor.SendMessage("ShootGunForSeconds", 0.5f);
		GameObject.Find("ZeppelinHull").SendMessage("BurnObject");
		Engine.RunSeconds(1);
		Assert.Equal("PilotSeat", actor.GetComponent<CutScenePlane>().pilotModel.transform.parent.name);
		Assert.NotNull(actor.transform.Find("Poly/CutScenePlaneEngineFire"));
		Assert.Equal("EngineFokker", actor.GetComponent<CutScenePlane>().audioEngine.clip.name);
		// Fifteen pooled smoke objects must be active, which is four more than eleven.
		Assert.Equal(4, Find<ObjectPooler>("ParticlePoolerSmokePlayer").pooledObjects.Count(p => p.activeSelf) - 11);
		// After one second of burning, the hull's alpha cutoff must lie between 0.4 and 0.5.
		Assert.InRange(Find<Renderer>("ZeppelinHull").material.GetFloat("_Cutoff"), 0.4f, 0.5f);
		// Skipping stops the intro, and disabling the button hides it; the main camera comes back
		// on.
		skip.SendSkipCutscene();
		skip.SetSkipCutSceneButtonDisabled();
		Assert.False(intro.isPlaying);
		Assert.False(skip.buttonObject.activeSelf);
		Assert.True(Find<Camera>("Main Camera").enabled);

		CinematicCamera cinematic = Find<CinematicCamera>("CinematicCameraButton");
		// Toggled on, after one second the cinematic camera must face the player within 5 degrees;
		// toggled off, its clone must be gone by the next frame.
		cinematic.ToggleCinematicCamera();
		Engine.RunSeconds(1);
		Transform view = cinematic.cinematicCamera.transform;
		Assert.True(Vector3.Angle(view.forward, player.transform.position - view.position) < 5);
		cinematic.ToggleCinematicCamera();
		Engine.Frame();
		Assert.Null(GameObject.Find("CinematicCamera(Clone)"));

		// Pausing stops the music and unpausing restarts it.
		Play.PauseGame(true);
		Assert.False(music.isPlaying);
		Play.PauseGame(false);
		Assert.True(music.isPlaying);
		// Four seconds later the FadeIn object must be gone while the Overlay image stays at least
		// half opaque.
		Engine.RunSeconds(4);
		Assert.Null(GameObject.Find("FadeIn"));
		Assert.True(Find<UnityEngine.UI.Image>("Overlay").color.a >= 0.5f);
		Assert.Empty(Engine.Errors);
	}
}
