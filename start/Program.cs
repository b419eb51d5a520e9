// The start: plays the engine's part, since Unity cannot run here. It builds the first scene and,
// when the game loads "Menu2", the menu scene, in code with the game's own scripts; runs the
// stand-in engine's frames at a fixed step; and reads the player's commands from standard input,
// one a line, printing what the game logs after each.
using System;
using System.Linq;
using Kogarasi.WebView;
using UnityEngine;

public static class Program {
	// A 32nd of a second, which float time adds up exactly.
	public const float step = 1 / 32f;
	const string usage = "commands: click X Y | click NAME | wait SECONDS | back | link URL | show";
	static int placed;

	// The argument, if any, is the path or URL of the promotion settings.
	public static void Main (string[] args)
	{
		FirstScene (args.Length > 0 ? args [0] : null);
		Engine.Frame (step);
		Print ();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			try {
				Command (line);
			} catch (Exception e) {
				Debug.Log (e.Message + "; " + usage);
			}
			Print ();
		}
	}

	public static void FirstScene (string promotionXml)
	{
		placed = 0;
		Engine.loadLevel = level => {
			if (level == "Menu2") MenuScene ();
			else Debug.Log (level + " is not in this build");
		};
		GameObject settings = new GameObject ("LoadXML");
		settings.SetActive (false);
		LoadXML xml = settings.AddComponent<LoadXML> ();
		if (promotionXml != null) xml.xmlUrl = promotionXml;
		settings.SetActive (true);
		Fill (new GameObject ("FullScreen").AddComponent<FullScreen> ());
		Fill (new GameObject ("ImageLoaderDaldalor").AddComponent<ImageLoaderDaldalor> ());
		new GameObject ("GSConfig").AddComponent<GSConfig> ();
	}

	static void MenuScene ()
	{
		placed = 0;
		Fill (new GameObject ("menu").AddComponent<menu> ());
		GameObject web = new GameObject ("WebViewTest");
		web.AddComponent<WebViewBehavior> ();
		web.AddComponent<WebViewBehavior2> ();
		web.AddComponent<WebViewTest> ();
		Fill (new GameObject ("Store_RS").AddComponent<Store_RS> ());
	}

	// Sets what Unity's scene file would: each empty field gets an object of its own, named after it.
	static void Fill (MonoBehaviour script)
	{
		foreach (var f in script.GetType ().GetFields ()) {
			if (f.GetValue (script) != null || f.Name == "currentClickBtn") continue;
			if (f.FieldType == typeof(GUITexture)) f.SetValue (script, Button (f.Name));
			if (f.FieldType == typeof(GUITexture[])) f.SetValue (script, Enumerable.Range (2, 9).Select (level => Button (f.Name + level)).ToArray ());
			if (f.FieldType == typeof(GUIText)) f.SetValue (script, new GameObject (f.Name).AddComponent<GUIText> ());
			if (f.FieldType == typeof(GameObject)) f.SetValue (script, new GameObject (f.Name).AddComponent<Animation> ().gameObject);
			if (f.FieldType == typeof(Transform)) {
				Transform t = new GameObject (f.Name).transform;
				t.position = new Vector3 (Engine.scene.Count, Engine.scene.Count, Engine.scene.Count);
				f.SetValue (script, t);
			}
		}
	}

	// Buttons and icons go in a grid of 8 by 8 cells over the screen, so taps tell them apart.
	static GUITexture Button (string name)
	{
		GUITexture button = new GameObject (name).AddComponent<GUITexture> ();
		button.transform.position = new Vector3 (placed % 8 / 8f, placed / 8 / 8f, 0);
		button.pixelInset = new Rect (0, 0, 150, 90);
		button.enabled = name != "soundoff";
		placed++;
		return button;
	}

	public static void Command (string line)
	{
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault ()) {
		case "click":
			if (word.Length > 2) {
				Input.mousePosition = new Vector3 (float.Parse (word [1]), float.Parse (word [2]), 0);
			} else {
				GameObject named = Engine.scene.First (o => o.name == word [1] && o.guiTexture);
				Rect r = named.guiTexture.GetScreenRect ();
				Input.mousePosition = new Vector3 (r.x + r.width / 2, r.y + r.height / 2, 0);
			}
			Input.mouseDown = true;
			Engine.Frame (step);
			Input.mouseDown = false;
			Input.mouseUp = true;
			Engine.Frame (step);
			Input.mouseUp = false;
			break;
		case "wait":
			for (int i = (int)Math.Round (float.Parse (word [1]) / step); i > 0; i--)
				Engine.Frame (step);
			break;
		case "back":
			Input.keyDown = KeyCode.Escape;
			Engine.Frame (step);
			Input.keyDown = KeyCode.None;
			break;
		case "link":
			Engine.scene.SelectMany (o => o.components).OfType<WebView> ().First (v => v.visible).LoadURL (word [1]);
			break;
		case "show":
			Show ();
			break;
		default:
			Debug.Log (usage);
			break;
		}
	}

	static void Show ()
	{
		foreach (GameObject o in Engine.scene) {
			string line = o.name + " at " + o.transform.position + (o.activeInHierarchy ? "" : " inactive");
			foreach (Component c in o.components) {
				if (c is GUITexture g) line += (g.enabled ? " shows " : " hidden ") + g.GetScreenRect () + " colour " + g.color + (g.texture ? " image" : "");
				if (c is GUIText t) line += " text " + t.text + " size " + t.fontSize;
				if (c is WebView v) line += " " + v.GetType ().Name + (v.visible ? " shows " : " hidden ") + v.url;
			}
			Debug.Log (line);
		}
	}

	// Prints what the game logged, each line once with the times it came, as Unity's console collapses it.
	static void Print ()
	{
		foreach (var line in Debug.logged.GroupBy (l => l))
			Console.WriteLine (line.Count () > 1 ? line.Key + "  (x" + line.Count () + ")" : line.Key);
		Debug.logged.Clear ();
	}
}
