// The dive level, built on a fresh scene as its scene file would be: each script on its object,
// its fields set as the inspector would set them, and the names that the scripts look up. The art
// (textures, clips) is blank placeholders.
using UnityEngine;

public static class Level
{
	public static void Build ()
	{
		Engine.NewScene();
		RenderSettings.ambientLight = new Color(0.2f, 0.4f, 0.5f, 1);
		RenderSettings.fogColor = new Color(0.1f, 0.3f, 0.4f, 1);

		// The diver's view and what it shows on the screen.
		var diver = Place("Main Camera", 0, -5, 0);
		diver.tag = "MainCamera";
		diver.AddComponent<Camera>();
		diver.AddComponent<Rigidbody>();
		diver.AddComponent<Collider>().radius = 1;
		var movement = diver.AddComponent<CameraMovement>();
		movement.boostMeter = new Texture2D(256, 32) { name = "BoostMeter" };
		movement.pausedText = Text("PausedText", "Paused");
		movement.pausedText.enabled = false;
		diver.AddComponent<MouseLook>();
		var depth = diver.AddComponent<DepthDisplay>();
		depth.depthGui = Text("DepthText", "");
		depth.cameraOverlay = Texture("CameraOverlay");
		depth.dynamicText = Text("DynamicText", "");
		diver.AddComponent<AudioSource>();
		var encyclopedia = diver.AddComponent<Encyclopedia>();
		encyclopedia.openSound = new AudioClip { name = "JournalOpen" };
		encyclopedia.closeSound = new AudioClip { name = "JournalClose" };
		encyclopedia.pageSound = new AudioClip { name = "PageTurn" };
		// The captain's log is the tenth page, which the journal takes in once it is found.
		string[] pages = { "Objectives", "Map", "Controls", "Amberjack", "Clownfish", "CoralPolyps", "LeopardSeal", "MoorishIdol", "Stingray", "CaptainsLog" };
		encyclopedia.journal = new GUITexture[9];
		for (int i = 0; i < pages.Length; i++) {
			var page = Place("Journal_" + pages[i], -1, 0.5f, 0);
			page.AddComponent<GUITexture>().enabled = false;
			page.AddComponent<AnimateText>();
			if (i < 9) encyclopedia.journal[i] = page.guiTexture;
		}
		Texture("BlackScreen").gameObject.AddComponent<FadeInOut>();
		Texture("CenterDot_New");
		Place("ReturnToMenu", 0, 0, 0).AddComponent<ReturnToMenu>().enabled = false;
		Place("PhotographManager", 0, 0, 0).AddComponent<PhotoManager>().photoSubjects = 2;
		Light("Camera Flash", 0);
		var victory = Text("VictoryText", "");
		victory.gameObject.AddComponent<LevelCompleted>().victoryText = victory;

		// The fish to photograph, each swimming a loop of waypoints.
		var bubbles = GameObject.CreatePrefab("BubbleFX");
		bubbles.AddComponent<DestroyObject>();
		var text = GameObject.CreatePrefab("TextFX");
		text.AddComponent<DestroyObject>();
		Fish("Amberjack", new Vector3(0, -5, 8), bubbles, text, new Vector3(0, -5, 12), new Vector3(5, -5, 12), new Vector3(5, -5, 8));
		Fish("Clownfish", new Vector3(-12, -8, 24), bubbles, text, new Vector3(-12, -8, 30), new Vector3(-16, -8, 30));

		// The treasures, the captain's log and a stream of bubbles that refills the boost meter.
		Treasure("GoldCoins", 8, 0, "Untagged", "You found a pouch of gold coins!");
		Treasure("SilverGoblet", -8, 0, "Untagged", "You found a silver goblet!");
		Treasure("CaptainsLog", 0, -16, "captainsLog", "You found the captain's log! Its page is now in your journal.");
		Trigger("Bubbles", 0, -5, -8, 2).AddComponent<BubblePickup>();

		// Deep water dims the light and lends the flashlight; shallow water brings the light back.
		var caustics = Light("Caustics Light", 1.5f);
		var sunlight = Light("Sunlight", 0.2f);
		var flashlight = Light("Flashlight", 1);
		flashlight.enabled = false;
		var deep = Trigger("DeepWater", 0, -25, 12, 5);
		deep.tag = "dimLight";
		var shallow = Trigger("ShallowWater", 0, -5, 0, 10);
		shallow.tag = "brightenLight";
		foreach (var zone in new[] { deep, shallow }) {
			var dim = zone.AddComponent<DimCaustics>();
			dim.causticsLight = caustics;
			dim.sunlight = sunlight;
			dim.flashlight = flashlight;
		}

		// The scenery: rippling caustics, a leopard seal and a second camera for the fly-by.
		var causticsPlane = Place("Caustics", 0, 0, 0);
		causticsPlane.AddComponent<MeshRenderer>();
		causticsPlane.AddComponent<AnimateUVs>();
		var seal = Place("LeopardSeal", -20, -12, 25);
		seal.AddComponent<Animation>();
		seal.AddComponent<AITest>();
		var blend = seal.AddComponent<AnimBlend>();
		blend.animOne = "Swim";
		blend.animTwo = "Look";
		blend.animSpeed = 1.5f;
		var flyBy = Place("FlyByCamera", 40, 0, 0);
		flyBy.AddComponent<Camera>();
		flyBy.AddComponent<CameraLerp>().camWaypoints = new[] { Place("CamWaypoint0", 40, 0, 30).transform, Place("CamWaypoint1", 40, 0, 60).transform };
	}

	static GameObject Place (string name, float x, float y, float z)
	{
		var placed = new GameObject(name);
		placed.transform.position = new Vector3(x, y, z);
		return placed;
	}

	static GUIText Text (string name, string text)
	{
		var shown = Place(name, 0, 0, 0).AddComponent<GUIText>();
		shown.text = text;
		return shown;
	}

	static GUITexture Texture (string name) => Place(name, 0, 0, 0).AddComponent<GUITexture>();

	static Light Light (string name, float intensity)
	{
		var light = Place(name, 0, 0, 0).AddComponent<Light>();
		light.intensity = intensity;
		return light;
	}

	static GameObject Trigger (string name, float x, float y, float z, float radius)
	{
		var trigger = Place(name, x, y, z);
		var collider = trigger.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = true;
		return trigger;
	}

	static void Fish (string name, Vector3 start, GameObject bubbles, GameObject text, params Vector3[] waypoints)
	{
		var fish = Place(name, start.x, start.y, start.z);
		var photo = fish.AddComponent<TakePhotograph>();
		photo.photoDistance = 15;
		photo.photoSound = new AudioClip { name = "Shutter" };
		photo.bubbleFX = bubbles;
		photo.textFX = text;
		photo.correspondingCameraIcon = Texture(name + "Icon").gameObject;
		var path = fish.AddComponent<FishPathfinding>();
		path.duration = 2;
		path.waypoints = new Transform[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
			path.waypoints[i] = Place(name + "Waypoint" + i, waypoints[i].x, waypoints[i].y, waypoints[i].z).transform;
		fish.AddComponent<SmoothLookAt>();
	}

	static void Treasure (string name, float x, float z, string tag, string foundText)
	{
		var treasure = Trigger(name, x, -5, z, 1);
		treasure.tag = tag;
		treasure.AddComponent<MeshRenderer>();
		treasure.AddComponent<TreasureCollect>().foundText = foundText;
		treasure.AddComponent<FlashObject>();
	}
}
