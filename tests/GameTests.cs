/*
 * Each test first calls Game.Begin, which clears the world, reseeds Random and restarts the chosen
 * scene, because the game state lives in static fields of PlayerLoop and Input and would otherwise
 * carry over between tests. Input lines then go through Game.Step. The local Step helper returns
 * everything printed meanwhile: sound lines from the AudioSource stub, level lines from loads, and
 * the boxes and objects after each line. The other helpers clone meteors from a spawner's prefab
 * and look up objects by name among the live ones.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the game as the start does, through its scenes and its step method, and reads the scripts' fields.
public class GameTests {
	/// <summary>
	/// The expected color for the third stage, used by both the meteor and the core tests.
	/// </summary>
	static readonly Color Brown = new(0.54509807f, 0.27058825f, 0.07450981f);

	static string Step(params string[] lines) {
		var output = new StringWriter();
		// A fresh writer on each call means the returned text holds only what these lines printed.
		System.Console.SetOut(output);
		foreach (var line in lines) {
			Game.Step(line);
		}
		return output.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	/// <summary>
	/// Only live objects are counted, and clones carry the prefab's name with "(Clone)" added.
	/// </summary>
	static int Count(string name) => PlayerLoop.Live().Count(g => g.name == name);

	static void Near(Vector3 position, float x, float y) {
		Assert.Equal(x, position.x, 0.05f);
		Assert.Equal(y, position.y, 0.05f);
	}

	/// <summary>
	/// Checks that forward has turned equally toward x and y: both absolute components must be
	/// within 0.02 of the sine, so 0 degrees expects both to be 0.
	/// </summary>
	static void Turned(Transform transform, float degrees) {
		var sine = Mathf.Sin(degrees * Mathf.Deg2Rad);
		Assert.Equal(sine, System.Math.Abs(transform.forward.x), 0.02f);
		Assert.Equal(sine, System.Math.Abs(transform.forward.y), 0.02f);
	}

	// A meteor from a spawner's prefab, after its first frame.
	static particles Meteor(float x, float y, string spawner = "Spawner1") {
		// The clone is live at once, so its scripts get Awake as they are copied in; the one frame
		// gives them Start and a first Update.
		var meteor = (GameObject)Object.Instantiate(Get<movespawner>(spawner).type1, new Vector3(x, y, 0), Quaternion.identity);
		Step("1");
		return meteor.GetComponent<particles>();
	}

	// Charges a second, lets go, and checks the charge marker and the wave.
	static void Pulse(string key, string player, int playerID) {
		Step("60 " + key);
		var marker = Find("Charge" + playerID).transform;
		Assert.Equal(Find(player).transform.position, marker.position);
		Assert.True(marker.localScale.x < 1);
		// Release is the first frame without the key, when GetKeyUp still finds it in the previous
		// frame's set; the sound line carries the player's object name.
		Assert.Contains("sound: " + player + "\n", Step("2"));
		Assert.Equal((new Vector3(1000, 1000, 0), 1.2f), (marker.position, marker.localScale.x));
		var wave = Find("Pulse" + playerID + "(Clone)");
		Assert.Equal(1f, wave.GetComponent<pulsevelocity>().thrust, 0.001f);
		Assert.Equal(Color.blue, wave.renderer.material.color);
	}

	static void Stuck(particles meteor, core core) {
		// A stuck meteor hangs under the core, is kinematic, has no density left and no velocity.
		Assert.Same(core.transform, meteor.transform.parent);
		Assert.Equal((true, 0f, Vector3.zero), (meteor.rigidbody.isKinematic, meteor.density, meteor.rigidbody.velocity));
	}

	[Fact]
	public void MenuPlayLoadsTheCutSceneAndQuitQuits() {
		Game.Begin(0);
		Step("1 click Play");
		// The click only queues level 1, which loads at the end of that frame after OnGUI, so the
		// cut scene's box shows in the next step.
		Assert.Contains("box 1. CutScene", Step("1"));
		Game.Begin(0);
		Assert.Contains("quit", Step("1 click Quit"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void SceneHandlerNamesTheSceneAndStepsThroughOnce() {
		Game.Begin(0);
		Assert.Contains("box 0. MenuScene", Step("1 button <<"));
		Assert.Equal(0, Application.loadedLevel);
		// Each press takes effect at the end of its frame, so the second step's box still names
		// the cut scene while its press loads level 2.
		Assert.Contains("box 1. CutScene", Step("1 button >>", "1 button >>"));
		Assert.Contains("box 2. MainScene", Step("1 button >>"));
		Assert.Equal(2, Application.loadedLevel);
		Step("1 button <<", "1 button <<");
		Assert.Equal(0, Application.loadedLevel);
		// One handler is left after the menu scene is built again, although MenuScene adds a new
		// one each time.
		Assert.Single(Object.FindObjectsOfType(typeof(SceneHandler)));
	}

	[Fact]
	public void PlayersMoveAndTurnByKeysAndAxes() {
		Game.Begin(2);
		Transform one = Find("core").transform, two = Find("core2").transform;
		// Player one answers d and w, player two left and down; the reversed second line brings
		// both back to their start.
		Step("6 d, w, left, down");
		Near(one.position, -5, 5);
		Near(two.position, 5, -5);
		Turned(two, 6);
		Step("6 a, s, right, up");
		Near(one.position, -10, 0);
		Near(two.position, 10, 0);
		Turned(two, 0);
		// The axes give the same moves as the keys, and here player one is also turned, 12 degrees
		// in six frames.
		Step("6 Horizontal=1, Vertical=1, Horizontal2=1, Vertical2=1, HorizontalII=-1, VerticalII=-1, Horizontal2II=1, Vertical2II=1");
		Near(one.position, -5, 5);
		Near(two.position, 5, -5);
		Turned(one, 12);
		Turned(two, 6);
	}

	[Fact]
	public void PulseChargesWhileHeldAndFiresWhenLetGo() {
		Game.Begin(2);
		foreach (var (key, player, playerID) in new[] { ("left shift", "core", 1), ("space", "core2", 2) }) {
			var controls = Get<AstroControls>(player);
			Pulse(key, player, playerID);
			// After one shot, holding the key again, whether briefly or for 400 frames, charges
			// nothing and fires nothing, so a single wave remains.
			Step("10 " + key);
			Assert.Equal(0, controls.pulseStrength);
			Assert.DoesNotContain("sound", Step("1"));
			Step("400 " + key);
			Assert.Equal(0, controls.pulseStrength);
			Assert.Equal(1, Count("Pulse" + playerID + "(Clone)"));
			Assert.DoesNotContain("sound", Step("1"));
		}
	}

	[Fact]
	public void PulseWaveFollowsItsOwnerGrowsWithTheStageAndDies() {
		Game.Begin(2);
		// One pressed frame, then two free frames: the wave appears on release.
		Step("1 left shift", "2");
		var wave = Find("Pulse1(Clone)").transform;
		Assert.Equal(1.5f, wave.localScale.x, 0.001f);
		Get<core>("core").stage = 2;
		Step("1 d");
		Assert.Equal(Find("core").transform.position, wave.position);
		// 1.5 at stage 1 and 2.25, which is 1.5 squared, at stage 2.
		Assert.Equal(2.25f, wave.localScale.x, 0.001f);
		Step("40");
		Assert.Equal(0, Count("Pulse1(Clone)"));
	}

	[Fact]
	public void PulsePushesFreeMeteorsAndTheOtherCore() {
		Game.Begin(2);
		var other = Find("core2").transform;
		// The other core is moved beside player one at x = -7 so the wave reaches it, and the
		// meteor sits just above player one.
		other.position = new Vector3(-7, 0, 0);
		var meteor = Meteor(-10, 3);
		Step("1 left shift", "20");
		Assert.True(meteor.rigidbody.velocity.y > 1 && meteor.rigidbody.velocity.x > -1);
		Step("60");
		var pushed = other.position;
		Assert.True(pushed.x > 10);
		Step("30");
		// Once the wave is gone the pushed core stays where it is.
		Assert.Equal(pushed, other.position);
	}

	[Fact]
	public void SpawnerOrbitsTheCentreAndSpawnsMeteors() {
		Game.Begin(2);
		Step("59");
		Assert.Equal(0, Count("Meteor(Clone)"));
		Step("180");
		Assert.Equal(1, Count("Meteor(Clone)"));
		Step("1");
		// Radius 20 at 120 degrees gives x = 20 · cos 120° = -10 and y = 20 · sin 120° ≈ 17.32.
		Near(Find("Spawner1").transform.position, -10, 17.32f);
		Step("310");
		Assert.True(Count("Meteor(Clone)") >= 2);
	}

	[Fact]
	public void NewMeteorTakesItsCoresStageAndHeadsThere() {
		Game.Begin(2);
		particles meteor = null;
		for (int stage = 1; stage <= 4; stage++) {
			Get<core>("core").stage = stage;
			meteor = Meteor(0, 10);
			// At stage 2, for example, the density lies in [1.5, 2] and taggy is 2 or 3; taggy
			// picks the expected color, with index taggy - 1.
			Assert.InRange(meteor.density, 1 + stage / 4f, 1 + stage / 2f);
			Assert.InRange(meteor.taggy, stage, System.Math.Min(stage + 1, 4));
			Assert.Equal(new[] { Color.yellow, Color.red, Brown, Color.blue }[meteor.taggy - 1], meteor.renderer.material.color);
		}
		Assert.Equal(meteor.density / 2, meteor.transform.localScale.x);
		Assert.Equal(meteor.density, meteor.rigidbody.mass);
		// A meteor from above the centre heads down and left toward player one at (-10, 0), and
		// one from Spawner2 below heads right toward player two.
		Assert.True(meteor.rigidbody.velocity.x < 0 && meteor.rigidbody.velocity.y < 0);
		Assert.True(Meteor(0, -10, "Spawner2").rigidbody.velocity.x > 0);
		meteor.rigidbody.velocity = Vector3.zero;
		// A meteor that stops is still live after 1150 more frames and gone 60 frames later.
		Step("1150");
		Assert.Contains(meteor.gameObject, PlayerLoop.Live());
		Step("60");
		Assert.DoesNotContain(meteor.gameObject, PlayerLoop.Live());
	}

	[Fact]
	public void MeteorsOfTheCoresStageStickAndDropWhenItRises() {
		Game.Begin(2);
		var core = Get<core>("core");
		// (-8, 0) lies inside the event horizon, which is 10 wide and centred on the core at (-10,
		// 0); taggy 1 matches the core's stage 1.
		var first = Meteor(-8, 0);
		first.taggy = 1;
		var density = first.density;
		Step("60");
		Stuck(first, core);
		Assert.Equal(density, core.totalDensity);
		Assert.Equal(density, core.levelprogress);
		var second = Meteor(-6, 0);
		second.taggy = 1;
		density += second.density;
		var other = Meteor(-6, 0.3f);
		other.taggy = 2;
		Step("90");
		Stuck(second, core);
		Assert.Equal(density, core.totalDensity, 0.001f);
		Assert.Equal(density, core.levelprogress, 0.001f);
		// A meteor whose taggy differs from the core's stage is not caught.
		Assert.Null(other.transform.parent);
		var free = Meteor(-10, 4);
		free.rigidbody.velocity = Vector3.zero;
		Step("1");
		// A still meteor near the core is pulled down toward it.
		Assert.True(free.rigidbody.velocity.y < 0);
		// 10 is the first threshold of the next test; within two frames both stuck meteors are
		// gone.
		core.totalDensity = 10;
		Step("2");
		Assert.DoesNotContain(first.gameObject, PlayerLoop.Live());
		Assert.DoesNotContain(second.gameObject, PlayerLoop.Live());
	}

	[Fact]
	public void CoreGrowsAStageAtEachThresholdAndWrapsAtTheWalls() {
		Game.Begin(2);
		var core = Get<core>("core");
		Step("1");
		Assert.Equal(new Color(0, 1, 0.6392157f), core.renderer.material.color);
		core.levelprogress = 5;
		// Each threshold plays the explosion, changes the color and resets levelprogress.
		foreach (var (density, color) in new[] { (10f, Color.yellow), (30f, Color.red), (60f, Brown) }) {
			core.totalDensity = density;
			Assert.Contains("sound: core explosion", Step("2"));
			Assert.Equal(color, core.renderer.material.color);
			Assert.Equal(0, core.levelprogress);
		}
		core.totalDensity = 100;
		Assert.DoesNotContain("explosion", Step("1"));
		Assert.Equal(4, core.stage);
		// A density of 100 gives stage 4 without another explosion; 1.953125 is 1.25 cubed, that
		// is three rises from the start scale of 1.
		Assert.Equal(1.953125f, core.transform.localScale.x, 0.001f);
		core.transform.position = new Vector3(-69, 39, 0);
		Step("1");
		// A core just inside one corner of the 140 by 80 field reappears near the opposite corner.
		Near(core.transform.position, 66, -36);
		core.transform.position = new Vector3(69, -39, 0);
		Step("1");
		Near(core.transform.position, -66, 36);
	}

	[Fact]
	public void PassingADensityOf100WinsOnceAndTheMenuButtonGoesBack() {
		Game.Begin(2);
		Get<core>("core").totalDensity = 101;
		Step("1");
		Assert.Equal(1, Count("Player1Wins(Clone)"));
		Game.Begin(2);
		Get<core>("core2").totalDensity = 101;
		// The win objects appear once for player two, and none for player one.
		Step("2");
		Assert.Equal(0, Count("Player1Wins(Clone)"));
		Assert.Equal(1, Count("Player2Wins(Clone)"));
		Assert.Equal(1, Count("WinQuote(Clone)"));
		Assert.Equal(1, Count("MenuButton(Clone)"));
		// The clone's menuBehavior is a memberwise copy of the prefab's, so it keeps levelID 0 and
		// returns to the menu.
		Step("1 click MenuButton(Clone)");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ProgressBarFollowsTheCoresProgressAndStage() {
		Game.Begin(2);
		var core = Get<core>("core");
		var bar = Get<progressbar>("Bar1");
		core.levelprogress = 5;
		Step("1");
		Assert.Equal(new Vector3(31, 30, 1), bar.transform.localScale);
		core.stage = 2;
		core.levelprogress = 10;
		Step("2");
		// Progress 5 at stage 1 and progress 10 at stage 2 give the same width.
		Assert.Equal(31, bar.transform.localScale.x);
		core.levelprogress = 20;
		Step("1");
		Assert.Equal(2, bar.transform.localScale.x);
		for (int stage = 1; stage <= 4; stage++) {
			core.stage = stage;
			Step("1");
			Assert.Same(bar.texarray[stage - 1], bar.renderer.material.mainTexture);
		}
	}

	[Fact]
	public void CueBallShowsWhileThePulseIsCharged() {
		Game.Begin(1);
		var cueBall = Find("CueBall").renderer;
		Step("6 left shift");
		Assert.False(cueBall.enabled);
		// Hidden after six held frames, shown after fourteen; the release then fires the pulse and
		// hides the ball again.
		Step("8 left shift");
		Assert.True(cueBall.enabled);
		Assert.Contains("sound: Astronaut1", Step("1"));
		Assert.False(cueBall.enabled);
	}

	[Fact]
	public void GravityWellPullsCubesAndAnswersTheMouse() {
		Game.Begin(0);
		// The cube appears at (1, 0), inside the well's trigger, and is pulled toward the centre
		// at x = 0.
		Step("1 f", "1");
		Assert.True(Find("Cube(Clone)").rigidbody.velocity.x < 0);
		var well = Get<gravitas>("GravityWell");
		Step("1 hover GravityWell");
		Assert.Equal((20f, 10f), (well.gravStr, well.transform.localScale.x));
		// With no hover the next frame sends OnMouseExit, because the hovered object changes to
		// null.
		Step("1");
		Assert.Equal((40f, 4f), (well.gravStr, well.transform.localScale.x));
	}

	[Fact]
	public void FSpawnsOneCubeAtTheSpawner() {
		Game.Begin(0);
		Step("1 f");
		Assert.Equal(Find("CubeSpawner").transform.position, Find("Cube(Clone)").transform.position);
		Step("5 f");
		// f stays held across the two steps, so GetKeyDown is false in all five frames and no
		// second cube appears.
		Assert.Equal(1, Count("Cube(Clone)"));
	}

	[Fact]
	public void StoryRisesAndPlanetTurns() {
		Game.Begin(1);
		var height = Find("Story").transform.position.y;
		Step("60");
		Assert.Equal(height + 5, Find("Story").transform.position.y, 0.01f);
		// 0.5 is the sine of 30 degrees, the turn from sixty 0.5-degree nudges about y.
		Assert.Equal(0.5f, Find("Planet").transform.forward.x, 0.01f);
	}

	[Fact]
	public void MeteorsShowTheirDensity() {
		Game.Begin(2);
		var meteor = Meteor(0, 10);
		Assert.Contains("box d: " + meteor.density, Step("1"));
	}
}
