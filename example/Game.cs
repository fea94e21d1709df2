// The start: a short program that plays Unity's part for the game's scripts, on the stand-in engine in
// stubs/. It builds the three levels and the prefabs in their plainest form (blank art), loads level 0,
// then takes commands from standard input, one a line, and prints the screen after each:
//   click NAME     press and release on the object named NAME, or on the GUI button with that text
//   swipe DX       press at the middle of the screen, release DX pixels to the side (negative: left)
//   wait SECONDS   run frames for that much time
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part over the stub engine. Start registers the levels and prefabs and loads level
/// 0; Click, Swipe and Wait turn commands into mouse states and fixed-length frames, and the tests
/// drive the game through the same calls.
/// </summary>
public static class Game {
	/// <summary>
	/// Seconds per frame. Each Press costs two frames, so every click or swipe moves game time on
	/// by 0.04 s times Time.timeScale.
	/// </summary>
	public const float FrameLength = 0.02f;

	public static void Main() {
		Start();
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splits into at most two parts, so the name after click may hold spaces, as in click
			// Main Camera.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			try {
				if (words[0] == "click" && words.Length == 2)
					Click(words[1]);
				else if (words[0] == "swipe" && words.Length == 2)
					Swipe(float.Parse(words[1], CultureInfo.InvariantCulture));
				else if (words[0] == "wait" && words.Length == 2)
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				else
					throw new ArgumentException("unknown command; use click NAME, swipe DX or wait SECONDS");
				Console.WriteLine(Show());
			} catch (Exception e) when (e is ArgumentException || e is FormatException) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Reset must come first, because all engine state is static and may hold an earlier run. Each
	/// prefab is made with new GameObject, which puts it in the scene, so Host.Prefab takes it out
	/// again. LoadLevel only marks the load; Frame(0) then runs a zero-length frame whose end
	/// builds level 0 and sends Awake, which leaves Start for the first real frame.
	/// </summary>
	public static void Start() {
		Host.Reset();
		Host.Level(0, MenuLevel);
		Host.Level(1, RunLevel);
		Host.Level(2, GalleryLevel);
		GameObject music = new GameObject("MusicObj");
		music.AddComponent<DontDestroy>();
		music.AddComponent<AudioSource>();
		Host.Prefab(music);
		GameObject ads = new GameObject("AdManager");
		ads.AddComponent<AdManager>();
		Host.Prefab(ads);
		// Makes Platform00 to Platform14 and BG00 to BG05, each a bare prefab.
		for (int i = 0; i < 15; i++)
			Blank("Platform" + i.ToString("00"));
		for (int i = 0; i < 6; i++)
			Blank("BG" + i.ToString("00"));
		Host.SetScreen(800, 600);
		Application.LoadLevel(0);
		Host.Frame(0);
	}

	/// <summary>
	/// An active object with this name wins over a GUI button with the same text. Its world x and y
	/// serve as the mouse position, because the stub camera maps pixels straight to world x and y.
	/// </summary>
	public static void Click(string name) {
		GameObject target = GameObject.Find(name);
		Vector3 at;
		if (target != null)
			at = target.transform.position;
		else {
			Host.Drawing button = Host.Drawn.FirstOrDefault(d => d.kind == "button" && d.text == name);
			// When no button was drawn in the last frame, FirstOrDefault on the Drawing struct
			// gives a default value whose text is null.
			if (button.text == null)
				throw new ArgumentException("nothing named " + name + " on the screen");
			// GUI rects count y from the top and the mouse counts from the bottom. For example, a
			// rect at y 100 with height 40 on a 600-pixel screen gives mouse y 480, which
			// GUI.Button maps back to 120, inside the rect.
			at = new Vector3(button.rect.x + button.rect.width / 2, UnityEngine.Screen.height - button.rect.y - button.rect.height / 2, 0);
		}
		Press(at, at);
	}

	public static void Swipe(float dx) {
		Vector3 middle = new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
		// Presses at (400, 300) and releases at (400 + DX, 300), so swipe -100 releases at x 300.
		Press(middle, middle + new Vector3(dx, 0, 0));
	}

	public static void Wait(float seconds) {
		// Rounds to whole frames, so 0.1 s gives 5 frames. For 0.01 s the quotient is 0.5, which
		// Math.Round takes to the even 0, so no frame runs; a negative time also runs none.
		for (int frames = (int)Math.Round(seconds / FrameLength); frames > 0; frames--)
			Host.Frame(FrameLength);
	}

	/// <summary>
	/// The button is down for one frame, then up at the second position for the next. Host.Frame
	/// clears both flags after each frame, and GUI buttons react on the up frame.
	/// </summary>
	static void Press(Vector3 down, Vector3 up) {
		Host.SetMouse(down, true, false);
		Host.Frame(FrameLength);
		Host.SetMouse(up, false, true);
		Host.Frame(FrameLength);
	}

	public static string Show() {
		return "level " + Application.loadedLevel + (Time.timeScale == 0 ? ", time stopped" : "")
			+ "\n  objects: " + string.Join(", ", Host.Objects.Select(Describe))
			+ "\n  gui: " + string.Join(", ", Host.Drawn.Select(d => d.kind + " \"" + d.text + "\""));
	}

	static string Describe(GameObject o) {
		TextMesh text = o.GetComponent<TextMesh>();
		AudioSource audio = o.GetComponent<AudioSource>();
		return o.name + " " + o.transform.position.x.ToString("0.#", CultureInfo.InvariantCulture)
			+ (text != null ? " \"" + text.text + "\"" : "")
			+ (audio != null ? (audio.isPlaying ? " (playing)" : " (stopped)") : "");
	}

	static void Blank(string name) {
		GameObject prefab = new GameObject(name);
		prefab.AddComponent<DestroyPastObjects>();
		Host.Prefab(prefab);
	}

	/// <summary>
	/// A child is inactive whenever its parent is, and it is removed with it, so hiding a panel
	/// hides its buttons.
	/// </summary>
	static GameObject Make(string name, float x, float y, GameObject parent) {
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, 0);
		if (parent != null)
			made.transform.parent = parent.transform;
		return made;
	}

	// A button: a box for the mouse ray, at a screen position in pixels, above the running area.
	static void Button(string name, float x, float y, GameObject panel) {
		// The 100 by 40 box counts from its centre, so a click hits within 50 pixels across and 20
		// up or down. With depth 1, its near face lies 9.5 units along the ray from the camera at
		// z -10.
		Make(name, x, y, panel).AddComponent<Collider>().size = new Vector3(100, 40, 1);
	}

	static GameObject Camera() {
		// The stub's Camera.main finds the camera by this exact name.
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<UnityEngine.Camera>();
		return camera;
	}

	static void Text(string name, float x, float y, GameObject panel) {
		GameObject shown = Make(name, x, y, panel);
		shown.AddComponent<TextMesh>();
		shown.AddComponent<Renderer>();
	}

	static void OptionsMenu() {
		GameObject options = Make("OptionsMenu", 0, 0, null);
		Button("Sounds", 250, 400, options);
		Make("SoundX", 350, 400, options);
		Button("Music", 250, 320, options);
		Make("MusicX", 350, 320, options);
		Button("Check", 250, 160, options);
	}

	static void MenuLevel() {
		Camera();
		Make("MenuManager", 0, 0, null).AddComponent<MainMenu>();
		GameObject menu = Make("MainMenu", 0, 0, null);
		Button("Play", 400, 400, menu);
		Button("Options", 400, 320, menu);
		Button("Gallery", 400, 240, menu);
		OptionsMenu();
		Button("CheckOff", 550, 160, Make("LockedMenu", 0, 0, null));
	}

	static void RunLevel() {
		GameObject player = Make("Player", 0, 0, null);
		player.AddComponent<PlayerControl>();
		player.AddComponent<Collider>();
		Camera().AddComponent<CameraFollow>().objectToFollow = player;
		GameObject manager = Make("PlayManager", 0, 0, null);
		manager.AddComponent<GameMenus>();
		manager.AddComponent<PlatformSpawn>();
		manager.AddComponent<Background>();
		// The spikes are a default 1-unit box, so the player's box first overlaps them when the
		// player is just past x 259, after about 26 s of running at speed 10. PlayerControl reacts
		// to any name that starts with Death, but DeathMenu has no Collider, so it never takes
		// part in triggers.
		Make("Death2", 260, 0, null).AddComponent<Collider>();
		Button("Pause", 750, 550, null);
		GameObject pause = Make("PauseMenu", 0, 0, null);
		Button("Resume", 400, 400, pause);
		Button("Restart", 400, 320, pause);
		Button("Exit", 400, 240, pause);
		Button("Options", 400, 160, pause);
		OptionsMenu();
		GameObject death = Make("DeathMenu", 0, 0, null);
		Button("StartOver", 550, 400, death);
		Button("Leave", 550, 320, death);
		Text("ScoreEnd", 650, 400, death);
		Text("Highscore", 650, 320, death);
		GameObject clouds = Make("Clouds", 0, 8, null);
		clouds.AddComponent<Renderer>();
		clouds.AddComponent<Clouds>();
		// Bat03 starts within 4 units of the spikes, so DestroyPastObjects removes it at its start.
		foreach ((string name, float x) in new[] { ("Bat01", 30f), ("Bat02", 120f), ("Bat03", 258f) }) {
			GameObject bat = Make(name, x, 3, null);
			bat.AddComponent<BatFly>();
			bat.AddComponent<DestroyPastObjects>();
		}
	}

	static void GalleryLevel() {
		Gallery gallery = Make("Gallery", 0, 0, null).AddComponent<Gallery>();
		// Each public Texture field of Gallery gets a Texture named after the field, and
		// GUI.DrawTexture records that name as the picture's text.
		foreach (FieldInfo image in typeof(Gallery).GetFields().Where(f => f.FieldType == typeof(Texture)))
			image.SetValue(gallery, new Texture(image.Name));
	}
}
