// The host example: it does Unity's part. It starts the engine stand-in, loads the menu and feeds a
// player's taps and drags, typed as commands, one a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each drag is split into this many OnDrag steps, one frame per step; with the target 400
	/// units to the right, each step moves 20 units.
	/// </summary>
	const int dragSteps = 20;

	/// <summary>
	/// Commands are read one per line until the engine has quit or input ends; at end of input
	/// Application.Quit is called, so shutdown runs exactly once.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null) Command(line);
		if (!Engine.Quitted) Application.Quit();
	}

	/// <summary>Starts the engine afresh and loads the menu.</summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(LevelLoaderConstants.SELECTION);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string verb = words[0];
		float seconds;
		// "back" and "quit" are matched on the trimmed line before any other parsing. "back" is
		// sent as an Escape key-up followed by one frame, so scripts that read input during that
		// frame see it.
		if (line.Trim() == "back") { Input.KeyUp(KeyCode.Escape); Engine.Frame(); return; }
		if (line.Trim() == "quit") { Application.Quit(); return; }
		// "wait" needs exactly one number, parsed with the invariant culture, so "0.5" works
		// regardless of locale.
		if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Engine.Run(seconds); return; }
		// "drag" takes an item and a target ("-" means no target); every other verb takes one
		// object name.
		if (!new[] { "click", "press", "release", "show", "drag" }.Contains(verb) || words.Length != (verb == "drag" ? 3 : 2))
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		if (verb != "show") Engine.StartPending();
		// "show" can find inactive objects; every action verb only looks for active ones.
		GameObject go = Find(words[1], verb != "show");
		GameObject onto = verb == "drag" && words[2] != "-" ? Find(words[2], true) : null;
		// The message names the first name that was not found; a drag to "-" needs no target.
		if (go == null || (verb == "drag" && words[2] != "-" && onto == null))
			Console.WriteLine("no " + (go == null ? words[1] : words[2]));
		else if (verb == "show") Show(go);
		else if (ScreenBlocker.instance != null && ScreenBlocker.instance.GetComponent<BoxCollider>().enabled) Console.WriteLine("blocked");
		else
		{
			// Exceptions thrown by the game scripts are printed as their type and message, and the
			// frame after them still runs.
			try
			{
				if (verb == "click") Click(go);
				else if (verb == "drag") Drag(go, onto);
				else Press(go, verb == "press");
			}
			catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
			Engine.Frame();
		}
	}

	/// <summary>The active object of that name, else (for show) any.</summary>
	static GameObject Find(string name, bool activeOnly)
	{
		// The first active object with the name is returned; for show only, the first match of any
		// state is used as a fallback; otherwise the result is null.
		GameObject[] named = Engine.Objects.Where(o => o.name == name).ToArray();
		return named.FirstOrDefault(o => o.activeInHierarchy) ?? (activeOnly ? null : named.FirstOrDefault());
	}

	/// <summary>Unity's On Click: runs what the scene wires to the object.</summary>
	static void Click(GameObject go)
	{
		Action onClick;
		// The object is looked up in the map that Scenes fills while building the scene; an object
		// with no entry prints "nothing happens".
		if (Scenes.clicks.TryGetValue(go, out onClick)) onClick();
		else Console.WriteLine("nothing happens");
	}

	static void Press(GameObject go, bool pressed)
	{
		// A press places a new touch at the object's world position, with the object as both the
		// current and the pressed object; a release reuses the existing touch.
		if (pressed) UICamera.currentTouch = new UICamera.MouseOrTouch { pos = go.transform.position, current = go, pressed = go };
		UICamera.Notify(go, "OnPress", pressed);
	}

	/// <summary>Drags the object and lets go over onto, in small steps, one frame each, following the touch to a dragged copy.</summary>
	static void Drag(GameObject item, GameObject onto)
	{
		Press(item, true);
		UICamera.MouseOrTouch touch = UICamera.currentTouch;
		UICamera.Notify(item, "OnDragStart", null);
		// If OnDragStart made a copy and stored it in touch.dragged, the steps and the drop go to
		// that copy.
		GameObject dragged = touch.dragged ?? item;
		// The step is measured from the dragged object to the target; for example, from (0,0) to
		// (200,-100) it is (10,-5) per step. With no target the step is zero.
		Vector3 step = onto == null ? Vector3.zero : (onto.transform.position - dragged.transform.position) / dragSteps;
		for (int i = 0; i < dragSteps; i++)
		{
			touch.pos = (Vector3)touch.pos + step;
			UICamera.Notify(dragged, "OnDrag", (Vector2)step);
			Engine.Frame();
		}
		Collider surface = onto == null ? null : onto.GetComponent<Collider>();
		// The target counts as the drop surface only if it is active and has an enabled collider;
		// otherwise the drop lands on nothing. The hover is cleared again after the release.
		UICamera.hoveredObject = surface != null && surface.enabled && onto.activeInHierarchy ? onto : null;
		UICamera.Notify(dragged, "OnDragEnd", null);
		UICamera.Notify(touch.pressed ?? item, "OnPress", false);
		UICamera.hoveredObject = null;
	}

	static void Show(GameObject go)
	{
		// The output lists the name, active state, world position, the sprite and whether it is
		// drawn, the playing clip, and the names of the children.
		List<string> parts = new List<string> { go.name + ":", go.activeInHierarchy ? "active" : "inactive", "at " + go.transform.position };
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) parts.Add("sprite " + sprite.spriteName + (sprite.enabled && go.activeInHierarchy ? " drawn" : " not drawn"));
		Animation animation = go.GetComponent<Animation>();
		if (animation != null && animation.isPlaying) parts.Add("playing " + animation.playing);
		if (go.transform.childCount > 0)
			parts.Add("children " + string.Join(", ", Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).name)));
		Console.WriteLine(string.Join(" ", parts));
	}
}
