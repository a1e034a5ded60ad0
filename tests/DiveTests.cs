// Each test builds the dive level with the example's own method, runs the stand-in's frame loop
// with inputs held, and reads what the game's scripts did.
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state and the scripts' statics are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DiveTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this constructor runs before every test. It
	/// resets the two statics and then builds a fresh dive level, so no test sees another test's
	/// state.
	/// </summary>
	public DiveTests ()
	{
		// These statics outlive a level, as in Unity.
		CameraMovement.showingCursor = false;
		DimCaustics.flashlightAvailable = false;
		Level.Build();
	}

	/// <summary>
	/// Finds the object by name and casts its component of type T, so a test can read a script's
	/// public fields directly.
	/// </summary>
	static T Get<T> (string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));
	static Transform Diver => GameObject.Find("Main Camera").transform;
	static Vector3 At (string name) => GameObject.Find(name).transform.position;
	static bool Near (Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;

	/// <summary>
	/// Holds only keys or buttons, with every axis at rest.
	/// </summary>
	static void Run (float seconds, params string[] keys) => Run(seconds, null, 0, keys);

	// Runs the level with these keys or buttons held and the one axis, if named, at its value.
	static void Run (float seconds, string axis, float value, params string[] keys)
	{
		// Clearing the axes first keeps the previous call's axis value from carrying into this
		// run.
		Input.axes.Clear();
		if (axis != null) Input.axes[axis] = value;
		// The held set is replaced rather than added to, so a key from the previous call is
		// released here unless it is named again.
		Input.held.Clear();
		Input.held.UnionWith(keys);
		Engine.Run(seconds);
	}

	[Fact]
	public void SwimmingForwardAfterLookingDownGoesDeeper ()
	{
		// Moving forward with Vertical at 1 for one second takes the diver past z = 4 while its
		// height stays at -5.
		Run(1);
		Run(1, "Vertical", 1);
		Assert.True(Diver.position.z > 4);
		Assert.Equal(-5, Diver.position.y, 3);
		// Mouse Y at -2 for half a second pitches the view down, so the next second of forward
		// swimming drops the diver below -8.
		Run(0.5f, "Mouse Y", -2);
		Run(1, "Vertical", 1);
		float y = Diver.position.y;
		Assert.True(y < -8);
		// The depth readout is (31 - y) * 0.5 in two decimals plus " m"; for y = -9 that gives
		// "20.00 m".
		Assert.Equal(((31 - y) * 0.5f).ToString("F2") + " m", Get<GUIText>("DepthText").text);
	}

	[Fact]
	public void SprintDrainsTheMeterAndRestRefillsIt ()
	{
		var movement = Get<CameraMovement>("Main Camera");
		Run(1.5f);
		Run(1, "Vertical", 1, "left shift");
		// One second of sprinting drains 1 / 2.5 of the meter, so 1 becomes 0.6. The meter bar
		// below is then 0.6 * 256 = 153.6 wide.
		Assert.Equal(1 - 1 / 2.5f, movement.dashAmount, 3);
		Assert.Equal(movement.dashSpeed, movement.speed);
		Assert.Equal(movement.dashSpeed, Get<Rigidbody>("Main Camera").velocity.magnitude, 3);
		Assert.Equal(movement.dashAmount * 256, GUI.drawn.Single(d => d.item is Texture2D).area.width, 2);
		// Another 1.6 s would reach 0.6 - 0.64 = -0.04, but the meter stops at 0 and the speed
		// drops back to normal.
		Run(1.6f, "Vertical", 1, "left shift");
		Assert.Equal(0, movement.dashAmount);
		Assert.Equal(movement.normalSpeed, movement.speed);
		Run(1, "Vertical", 1);
		// Swimming without shift refills a quarter per second, so after one second the meter is 0
		// + 0.25.
		Assert.Equal(1 / 4f, movement.dashAmount, 3);
	}

	[Fact]
	public void BubblesRefillTheMeterUpToFull ()
	{
		var movement = Get<CameraMovement>("Main Camera");
		Run(1.5f);
		Run(1, "Vertical", 1, "left shift");
		float before = movement.dashAmount;
		Diver.position = At("Bubbles");
		Run(0.02f);
		// One 0.02 s frame on the bubbles adds bubbleRebuildAmount at once, plus that frame's
		// ordinary refill of 0.02 / 4.
		Assert.Equal(before + movement.bubbleRebuildAmount + 0.02f / 4, movement.dashAmount, 4);
		Run(1);
		// After another second the meter is capped at 1 rather than going past it.
		Assert.Equal(1, movement.dashAmount);
	}

	[Fact]
	public void EscapePausesAndResumes ()
	{
		Run(1.5f);
		// The underwater camera is taken out first, so the pause can be seen to turn off
		// cameraEquipped.
		Run(0.02f, "1");
		Run(0.02f, "escape");
		// Waiting 1.5 s lets the pause's fade finish before the paused state is read.
		Run(1.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor && CameraMovement.showingCursor);
		Assert.True(Get<GUIText>("PausedText").enabled && Get<ReturnToMenu>("ReturnToMenu").enabled);
		Assert.False(Get<MouseLook>("Main Camera").enabled || Get<GUITexture>("CenterDot_New").enabled || DepthDisplay.cameraEquipped);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Get<GUITexture>("BlackScreen").color.a > 0.4f);
		Run(0.02f, "escape");
		Run(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Screen.showCursor || CameraMovement.showingCursor || Get<GUIText>("PausedText").enabled || Get<ReturnToMenu>("ReturnToMenu").enabled);
		Assert.True(Get<MouseLook>("Main Camera").enabled && Get<GUITexture>("CenterDot_New").enabled);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void ReturnToMenuLoadsTheMenu ()
	{
		Run(1.5f);
		Run(0.02f, "escape");
		Run(1.52f);
		// The cursor is put at the middle of the screen before the left click is held.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Run(0.02f, "mouse 0");
		Assert.Equal(1, Time.timeScale);
		Assert.False(CameraMovement.showingCursor);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Engine.scene);
	}

	[Fact]
	public void OneTogglesTheUnderwaterCamera ()
	{
		var overlay = Get<GUITexture>("CameraOverlay");
		Run(0.02f, "1");
		Assert.True(overlay.enabled && DepthDisplay.cameraEquipped);
		// The empty frame releases "1", so the next hold counts as a second press and turns the
		// camera off again.
		Run(0.02f);
		Run(0.02f, "1");
		Assert.False(overlay.enabled || DepthDisplay.cameraEquipped);
	}

	[Fact]
	public void PhotographingAFishCountsItOnce ()
	{
		var flash = Get<Light>("Camera Flash");
		Run(1);
		Run(0.02f, "1");
		Run(0.02f, "f");
		// The flash light goes to 1.5 on the frame of the shot and back to 0 within 0.1 s, while
		// time runs at 0.01 of normal speed.
		Assert.Equal(1.5f, flash.intensity);
		Run(0.1f);
		Assert.Equal(0, flash.intensity);
		Assert.Equal(0.01f, Time.timeScale);
		// A hundredth of a second at a hundredth of the speed.
		Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Get<PhotoManager>("PhotographManager").photosTaken);
		Assert.NotNull(GameObject.Find("BubbleFX(Clone)"));
		Assert.NotNull(GameObject.Find("TextFX(Clone)"));
		Run(0.2f);
		// The photographed fish's icon is gone 0.2 s after the slow-down ends. The two effect
		// clones are gone after five more seconds.
		Assert.Null(GameObject.Find("AmberjackIcon"));
		Run(5);
		Assert.Null(GameObject.Find("BubbleFX(Clone)"));
		Assert.Null(GameObject.Find("TextFX(Clone)"));
	}

	[Fact]
	public void PhotosNeedTheCameraAFishInFrontAndInRangeAndANewSubject ()
	{
		var manager = Get<PhotoManager>("PhotographManager");
		Run(1);
		// This press comes before the camera is equipped. The presses at the two positions that
		// follow each miss another condition from the test's name, so the count is still 0.
		Run(0.02f, "f");
		Run(0.02f, "1");
		Diver.position = new Vector3(0, -5, -20);
		Run(0.02f, "f");
		Diver.position = new Vector3(0, -5, 14);
		Run(0.02f);
		Run(0.02f, "f");
		Run(1.5f);
		Assert.Equal(0, manager.photosTaken);
		Diver.position = new Vector3(0, -5, 0);
		Run(0.02f, "f");
		Run(0.02f);
		// This press comes 0.04 s after the counted shot, and the one after 1.5 s aims at the same
		// fish again. Neither adds to the count of 1.
		Run(0.02f, "f");
		Run(1.5f);
		Run(0.02f, "f");
		Run(1.5f);
		Assert.Equal(1, manager.photosTaken);
	}

	[Fact]
	public void CollectingTheTreasuresAndTheLog ()
	{
		var text = Get<GUIText>("DynamicText");
		Run(0.02f);
		Diver.position = At("GoldCoins");
		Run(0.02f);
		Assert.Null(GameObject.Find("GoldCoins"));
		Assert.Equal("You found a pouch of gold coins!", text.text);
		Assert.False(TreasureCollect.allCollected);
		Diver.position = At("SilverGoblet");
		Run(0.02f);
		Assert.True(TreasureCollect.allCollected);
		Assert.False(TreasureCollect.captainsLogCollected);
		// The log is collected only after all treasures are found; the five-second wait lets the
		// gold coin message clear first.
		Run(5);
		Diver.position = At("CaptainsLog");
		Run(0.02f);
		Assert.True(TreasureCollect.captainsLogCollected);
		// The journal has 10 pages once the log is collected.
		Assert.Equal(10, Get<Encyclopedia>("Main Camera").journal.Length);
		// The log message is still shown 4.98 s after pickup and is replaced by a single space by
		// 5.02 s.
		Run(4.96f);
		Assert.Contains("captain's log", text.text);
		Run(0.04f);
		Assert.Equal(" ", text.text);
	}

	[Fact]
	public void OnlyTheDiverCollectsOrDims ()
	{
		// The stranger has a Rigidbody and Collider like the diver, yet neither the coins nor the
		// deep water react to it.
		var stranger = new GameObject("Stranger");
		stranger.AddComponent<Rigidbody>();
		stranger.AddComponent<Collider>();
		stranger.transform.position = At("GoldCoins");
		Run(0.1f);
		stranger.transform.position = At("DeepWater");
		Run(1.5f);
		Assert.NotNull(GameObject.Find("GoldCoins"));
		Assert.Equal(1.5f, Get<Light>("Caustics Light").intensity);
	}

	[Fact]
	public void TheJournalOpensPagesAndCloses ()
	{
		var journal = Get<Encyclopedia>("Main Camera");
		var sounds = Get<AudioSource>("Main Camera").played;
		var page = journal.journal[0];
		Run(1);
		Run(0.02f, "j");
		Assert.True(journal.journalOpen && page.enabled);
		Assert.Equal(new[] { journal.openSound }, sounds);
		float x = page.transform.position.x;
		// The open sound plays alone for the first 0.28 s, and the page sound follows within the
		// next frame. Meanwhile the page moves right.
		Run(0.28f);
		Assert.Single(sounds);
		Run(0.02f);
		Assert.Equal(journal.pageSound, sounds.Last());
		Assert.True(page.transform.position.x > x);
		Run(0.02f, "page down");
		Assert.Equal(1, journal.currentPage);
		Assert.True(journal.journal[1].enabled && !page.enabled);
		Run(0.02f);
		Run(0.02f, "page up");
		Assert.Equal(0, journal.currentPage);
		Run(0.02f);
		Run(0.02f, "page down");
		// Closing the journal resets it to page 0, hides every page and plays the close sound.
		Run(0.02f, "j");
		Assert.False(journal.journalOpen);
		Assert.Equal(0, journal.currentPage);
		Assert.DoesNotContain(journal.journal, p => p.enabled);
		Assert.Equal(journal.closeSound, sounds.Last());
	}

	[Fact]
	public void JournalPagesWrapBothWays ()
	{
		var journal = Get<Encyclopedia>("Main Camera");
		Run(0.02f, "j");
		Run(0.02f);
		Run(0.02f, "page up");
		// Paging up from page 0 wraps to page 8, and paging down from 8 wraps to 0.
		Assert.Equal(8, journal.currentPage);
		Run(0.02f);
		Run(0.02f, "page down");
		Assert.Equal(0, journal.currentPage);
	}

	[Fact]
	public void EscapeWaitsForTheFadeAndThePauseHidesTheJournal ()
	{
		Run(1.5f);
		Run(0.02f, "j");
		// Half a second after this escape, the second escape is still within the fade and starts
		// no second toggle. One second later the game is paused and the open journal page is
		// hidden.
		Run(0.02f, "escape");
		Run(0.5f);
		Run(0.02f, "escape");
		Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<Encyclopedia>("Main Camera").journal[0].enabled);
		Run(0.02f, "escape");
		Run(0.5f);
		// This press is also inside the resume fade and is ignored, so the game ends up running
		// with the cursor hidden.
		Run(0.02f, "escape");
		Run(1.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(CameraMovement.showingCursor);
	}

	[Fact]
	public void DeepWaterDimsTheLightAndShallowWaterBringsItBack ()
	{
		var caustics = Get<Light>("Caustics Light");
		var sunlight = Get<Light>("Sunlight");
		var flashlight = Get<Light>("Flashlight");
		var zone = Get<DimCaustics>("DeepWater");
		Color ambient = RenderSettings.ambientLight, fog = RenderSettings.fogColor;
		Run(0.02f);
		Diver.position = At("DeepWater");
		Run(1.5f);
		Assert.Equal(0, caustics.intensity);
		Assert.Equal(0, sunlight.intensity);
		Assert.Equal(zone.newAmbientLight, RenderSettings.ambientLight);
		Assert.Equal(zone.newFogColor, RenderSettings.fogColor);
		// The flashlight toggles on "2" only once the diver is in deep water. Leaving for shallow
		// water with it on switches it off.
		Run(0.02f, "2");
		Assert.True(flashlight.enabled);
		Run(0.02f);
		Run(0.02f, "2");
		Assert.False(flashlight.enabled);
		Run(0.02f);
		Run(0.02f, "2");
		Diver.position = At("ShallowWater");
		Run(1.5f);
		Assert.Equal(1.5f, caustics.intensity);
		Assert.Equal(0.2f, sunlight.intensity);
		Assert.Equal(ambient, RenderSettings.ambientLight);
		Assert.Equal(fog, RenderSettings.fogColor);
		Assert.False(flashlight.enabled);
	}

	[Fact]
	public void LightChangesOnlyFromFullLightOrDark ()
	{
		var caustics = Get<Light>("Caustics Light");
		Run(0.02f, "2");
		Assert.False(Get<Light>("Flashlight").enabled);
		Diver.position = At("DeepWater");
		// Half a second into dimming, a 0.1 s visit to shallow water does not bring the light
		// back, and it reaches 0.
		Run(0.5f);
		Diver.position = At("ShallowWater");
		Run(0.1f);
		Diver.position = At("DeepWater");
		Run(1.5f);
		Assert.Equal(0, caustics.intensity);
		// The diver leaves both zones and re-enters deep water while already dark, and the light
		// stays at 0.
		Diver.position = new Vector3(0, -40, 40);
		Run(0.02f);
		Diver.position = At("DeepWater");
		Run(0.02f);
		Assert.Equal(0, caustics.intensity);
	}

	[Fact]
	public void VictoryShowsOnceWhenEverythingIsDone ()
	{
		var text = Get<GUIText>("VictoryText");
		Run(1);
		Run(0.02f, "1");
		Run(0.02f, "f");
		Run(1.5f);
		// The diver stands five units short of the clownfish on z, facing +z as it does from the
		// start, for the second photo that completes allTaken.
		Diver.position = At("Clownfish") - new Vector3(0, 0, 5);
		Run(0.02f, "f");
		Run(1.5f);
		Assert.True(PhotoManager.allTaken);
		Diver.position = At("GoldCoins");
		Run(0.02f);
		Diver.position = At("SilverGoblet");
		Run(0.02f);
		// With both treasures found and every photo taken, victory waits for the log. It then
		// shows for five seconds and does not come back after a pause.
		Assert.Equal("", text.text);
		Diver.position = At("CaptainsLog");
		Run(0.02f);
		Assert.StartsWith("Congratulations!", text.text);
		Run(5);
		Assert.Equal(" ", text.text);
		Run(0.02f, "escape");
		Run(1.6f);
		Assert.Equal(" ", text.text);
	}

	[Fact]
	public void FishSwimTheirLoopFacingTheNextWaypoint ()
	{
		var fish = GameObject.Find("Amberjack").transform;
		var path = Get<FishPathfinding>("Amberjack");
		// After one duration the fish is at waypoint 0 and faces waypoint 1; half a duration later
		// it is halfway there, facing +x. Three durations after the first arrival it is back at
		// waypoint 0.
		Run(path.duration);
		Assert.True(Near(path.waypoints[0].position, fish.position));
		Assert.Same(path.waypoints[1], Get<SmoothLookAt>("Amberjack").target);
		Run(path.duration / 2);
		Assert.True(Near(Vector3.Lerp(path.waypoints[0].position, path.waypoints[1].position, 0.5f), fish.position));
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), fish.forward) < 0.05f);
		Run(path.duration * 2.5f);
		Assert.True(Near(path.waypoints[0].position, fish.position));
	}

	[Fact]
	public void AFishWithNoWaypointsTurnsItselfOff ()
	{
		var stray = new GameObject("Stray");
		stray.AddComponent<SmoothLookAt>();
		var path = stray.AddComponent<FishPathfinding>();
		path.waypoints = new Transform[0];
		Run(0.1f);
		Assert.False(path.enabled);
	}

	[Fact]
	public void TreasureFlashesWhenTheDiverIsNear ()
	{
		var flash = Get<FlashObject>("GoldCoins");
		var material = Get<MeshRenderer>("GoldCoins").material;
		Run(0.02f);
		Assert.Equal(flash.flashColor, material.GetColor("_SpecColor"));
		Run(0.1f);
		Assert.Equal(flash.normalColor, material.GetColor("_SpecColor"));
		Assert.NotEqual(flash.flashColor, Get<MeshRenderer>("CaptainsLog").material.GetColor("_SpecColor"));
	}

	[Fact]
	public void CausticsStepThroughTheirCells ()
	{
		Run(3.5f);
		var material = Get<MeshRenderer>("Caustics").material;
		// After 3.5 s the caustics texture shows cell 11 of a row of 24: offset 11/24, width 1/24,
		// full height.
		Assert.Equal(11 / 24f, material.GetTextureOffset("_MainTex").x, 5);
		Assert.Equal(0, material.GetTextureOffset("_MainTex").y, 5);
		Assert.Equal(1 / 24f, material.GetTextureScale("_MainTex").x, 5);
		Assert.Equal(1, material.GetTextureScale("_MainTex").y, 5);
	}

	[Fact]
	public void TheSealBlendsItsTwoAnimations ()
	{
		var animation = Get<Animation>("LeopardSeal");
		var blend = Get<AnimBlend>("LeopardSeal");
		Run(0.02f);
		Assert.True(animation.IsPlaying(blend.animOne) && animation.IsPlaying(blend.animTwo));
		Assert.Equal(blend.animSpeed, animation[blend.animOne].speed);
		Assert.Equal(1, animation[blend.animTwo].layer);
		Assert.Equal(0.4f, animation[blend.animTwo].weight);
	}

	[Fact]
	public void JumpMovesTheFlyByCameraToItsNextWaypoint ()
	{
		var flyBy = Get<CameraLerp>("FlyByCamera");
		Run(0.02f, "Jump");
		Run(1.1f);
		// The fly-by camera ends at waypoint 1, drawn back by viewDistance along its own forward
		// direction.
		Assert.True(Vector3.Distance(flyBy.camWaypoints[1].position - flyBy.transform.forward * flyBy.viewDistance, flyBy.transform.position) < 0.1f);
	}

	[Fact]
	public void JumpDuringAMoveStartsNoSecondMove ()
	{
		var flyBy = Get<CameraLerp>("FlyByCamera");
		Run(0.02f, "Jump");
		Run(0.5f);
		// This Jump comes halfway through the first move and is ignored. The next Jump, after that
		// move ends, takes the camera on to waypoint 0.
		Run(0.02f, "Jump");
		Run(1.5f);
		Run(0.02f, "Jump");
		Run(1.1f);
		Assert.True(Vector3.Distance(flyBy.camWaypoints[0].position - flyBy.transform.forward * flyBy.viewDistance, flyBy.transform.position) < 0.1f);
	}

	[Fact]
	public void TheLevelFadesInWithItsSound ()
	{
		Run(1);
		// After one second the black screen's alpha is 0.7 and the sound has not yet reached full
		// volume. By 1.5 s the volume is 1.
		Assert.Equal(1 - 0.3f, Get<GUITexture>("BlackScreen").color.a, 3);
		Assert.True(AudioListener.volume < 1);
		Run(0.5f);
		Assert.Equal(1, AudioListener.volume);
	}
}
