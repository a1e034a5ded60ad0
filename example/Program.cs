// The console host: builds the dive level and plays it from typed lines (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Each line read after the build is one step: its first comma-separated field is the seconds to
// run, and the rest are the inputs held meanwhile. A first field "show name" prints that object
// instead.
Level.Build();
for (string line; (line = Console.ReadLine()) != null;) {
	var parts = line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
	if (parts.Length == 0) continue;
	if (parts[0].StartsWith("show ")) {
		Show(GameObject.Find(parts[0].Substring(5)));
		continue;
	}
	// Held names and axes last one line only, while the mouse position is not cleared and stays
	// until a later "mouse=x y" field. For example, "1, mouse 0, Mouse X=2" holds mouse 0 and sets
	// Mouse X to 2 for round(1 / 0.02) = 50 frames.
	Input.held.Clear();
	Input.axes.Clear();
	foreach (var input in parts.Skip(1)) {
		var pair = input.Split('=', 2);
		if (pair.Length == 1) Input.held.Add(input);
		else if (pair[0] == "mouse" && pair[1].Split(' ') is var xy) Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]), 0);
		else Input.axes[pair[0]] = Number(pair[1]);
	}
	// Sources are gathered and emptied before the run, so the sounds line lists only clips played
	// during this step.
	var sources = Engine.scene.Select(o => o.GetComponent(typeof(AudioSource)) as AudioSource).Where(s => s != null).ToArray();
	foreach (var source in sources) source.played.Clear();
	Engine.Run(Number(parts[0]));
	// Application.LoadLevel removes every object and only records the index, so an empty scene
	// means a level was asked for, and the host ends.
	if (Engine.scene.Count == 0) {
		Console.WriteLine($"The scene is empty: level {Application.loadedLevel} was asked for.");
		return;
	}
	Console.WriteLine($"time {Time.time:0.00}, time scale {Time.timeScale}, volume {AudioListener.volume:0.#}, cursor {(Screen.showCursor ? "shown" : "hidden")}");
	Console.WriteLine($"ambient {RenderSettings.ambientLight}, fog {RenderSettings.fogColor}");
	Console.WriteLine("sounds: " + string.Join(", ", sources.SelectMany(s => s.played).Select(clip => clip.name)));
	foreach (var (item, area) in GUI.drawn) Console.WriteLine($"drawn {(item is string button ? "button \"" + button + "\"" : ((Texture2D)item).name)} {area}");
	foreach (var shown in Engine.scene) {
		if (shown.GetComponent(typeof(GUIText)) is GUIText text && text.enabled) Console.WriteLine($"{shown.name}: \"{text.text}\"");
		if (shown.guiTexture is GUITexture texture && texture.enabled) Console.WriteLine($"{shown.name}: {texture.color}");
	}
	Console.WriteLine();
}

// Invariant culture makes "0.5" read the same in any locale; text that is not a number throws.
static float Number (string text) => float.Parse(text, CultureInfo.InvariantCulture);

// An object's place and each component's own public fields and properties, with its scripts' statics.
static void Show (GameObject shown)
{
	if (shown == null) {
		Console.WriteLine("No such object.\n");
		return;
	}
	Console.WriteLine($"{shown.name} ({shown.tag}) at {shown.transform.position}, rotation {shown.transform.rotation}");
	// Members declared on these base classes are skipped, so a script shows its own fields and
	// statics.
	var engineTypes = new[] { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
	foreach (var component in shown.GetComponents(typeof(Component)).Where(c => !(c is Transform))) {
		Console.WriteLine($"  {component.GetType().Name}{(component is Behaviour b && !b.enabled ? " (disabled)" : "")} {(component is Animation ? component.ToString() : "")}");
		var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		foreach (var member in component.GetType().GetMembers(flags).Where(m => !engineTypes.Contains(m.DeclaringType))) {
			if (member is FieldInfo field) Console.WriteLine($"    {field.Name} = {Format(field.GetValue(field.IsStatic ? null : component))}");
			else if (member is PropertyInfo property && property.GetIndexParameters().Length == 0)
				Console.WriteLine($"    {property.Name} = {Format(property.GetValue(component))}");
		}
	}
	Console.WriteLine();
}

// Component precedes UnityEngine.Object, and string precedes IEnumerable, because the later case
// would also match. A waypoint array therefore prints as [AmberjackWaypoint0, ...].
static string Format (object value) => value switch {
	null => "none",
	string text => "\"" + text + "\"",
	Component component => component.gameObject.name,
	UnityEngine.Object named => named.name,
	IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
	_ => value.ToString()
};
