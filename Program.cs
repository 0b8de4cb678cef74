/*
 * Runs the game from a text script. Run first sets the engine's output and the Android activity,
 * registers a builder delegate for each scene name, and loads Splash. After that, each input line
 * becomes engine frames: everything from the line's first '#' is dropped, the rest is split on
 * spaces and tabs, and RunCommand dispatches on the first word. Blank lines are skipped. Touch
 * commands go through Touch, which sets one touch and advances one frame, so a tap takes two
 * frames and a hold or a drag takes more. A bad number or a missing argument prints an error line,
 * and the loop goes on with the next line.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the host's part (this app's identity, the scenes with their objects and inspector
/// values), then runs the engine from the Splash scene, one input command a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader aInput, TextWriter aOutput)
	{
		Engine.Output = aOutput;
		// AlertHandlerPlugin and ElnonorUtilityAndroid reach this activity through
		// UnityPlayer.currentActivity to read the package name, the label and the version code,
		// which is 1 here.
		com.unity3d.player.UnityPlayer.currentActivity = new android.app.Activity("com.example.game", "Example Game", 1);
		AddScenes();
		Application.LoadLevel("Splash");
		string line;
		while ((line = aInput.ReadLine()) != null) {
			int comment = line.IndexOf('#');
			string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			// Only FormatException (an unknown command, a bad number, or a key other than escape)
			// and IndexOutOfRangeException (too few words) become an error line; any other
			// exception leaves Run.
			try {
				RunCommand(words, line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Engine.Print("error bad command: " + line.Trim());
			}
			// Flushing after each command writes that command's output out before the next line is
			// read.
			aOutput.Flush();
		}
	}

	private static void RunCommand(string[] aWords, string aLine)
	{
		switch (aWords[0]) {
		case "wait":
			// The time in seconds becomes a frame count; if FrameTime were 0.05, "wait 1.5" would
			// run 30 frames.
			Frames(Seconds(aWords[1]));
			break;
		case "tap":
			Touch(TouchPhase.Began, Number(aWords[1]), Number(aWords[2]));
			Touch(TouchPhase.Ended, Number(aWords[1]), Number(aWords[2]));
			break;
		case "drag":
			Drag(Number(aWords[1]), Number(aWords[2]), Number(aWords[3]), Number(aWords[4]));
			break;
		case "hold":
			Touch(TouchPhase.Began, Number(aWords[1]), Number(aWords[2]));
			// Seconds rounds to the nearest frame, so a hold shorter than half a frame gives no
			// Stationary frames, only Began and Ended.
			for (int i = Seconds(aWords[3]); i > 0; i--) {
				Touch(TouchPhase.Stationary, Number(aWords[1]), Number(aWords[2]));
			}
			Touch(TouchPhase.Ended, Number(aWords[1]), Number(aWords[2]));
			break;
		case "key":
			if (aWords[1] != "escape") {
				throw new FormatException();
			}
			// This sends no touches, only Escape, for exactly one frame.
			Engine.SetInput(new Touch[0], KeyCode.Escape);
			Engine.Frame();
			break;
		case "type":
			// The raw line is used rather than the words, so the typed text keeps its inner spaces
			// and anything after a '#'.
			TouchScreenKeyboard.Type(aLine.Substring(aLine.IndexOf("type") + 4).Trim());
			break;
		case "screen":
			Engine.PrintScreen();
			break;
		default:
			throw new FormatException();
		}
	}

	private static float Number(string aWord)
	{
		// Invariant culture makes "0.5" parse whatever the machine's locale is.
		return float.Parse(aWord, System.Globalization.CultureInfo.InvariantCulture);
	}

	private static int Seconds(string aWord)
	{
		return (int)Math.Round(Number(aWord) / Engine.FrameTime);
	}

	private static void Frames(int aCount)
	{
		for (int i = 0; i < aCount; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// One frame with one touch at GUI point (x, y): top-left origin, turned into Unity's bottom-left.
	/// </summary>
	private static void Touch(TouchPhase aPhase, float aX, float aY, float aDeltaX = 0, float aDeltaY = 0)
	{
		Touch touch = new Touch();
		touch.phase = aPhase;
		// Input is in GUI coordinates with y pointing down; on a 480-high screen, y 100 becomes
		// 380. The delta's y is negated to match the flipped axis.
		touch.position = new Vector2(aX, Screen.height - aY);
		touch.deltaPosition = new Vector2(aDeltaX, -aDeltaY);
		touch.deltaTime = Engine.FrameTime;
		Engine.SetInput(new Touch[] { touch }, null);
		Engine.Frame();
	}

	/// <summary>
	/// Down at the first point, moves of at most 10 px a frame, up at the second.
	/// </summary>
	private static void Drag(float aX1, float aY1, float aX2, float aY2)
	{
		Touch(TouchPhase.Began, aX1, aY1);
		// The step count is the larger axis distance over 10, rounded up. From (100, 100) to (135,
		// 100), 35 / 10 = 3.5 gives 4 Moved frames of 8.75 px each, six frames in all with Began
		// and Ended. Max(1, …) gives a zero-length drag one Moved frame at the same point.
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(aX2 - aX1), Math.Abs(aY2 - aY1)) / 10));
		for (int i = 1; i <= steps; i++) {
			Touch(TouchPhase.Moved, aX1 + (aX2 - aX1) * i / steps, aY1 + (aY2 - aY1) * i / steps, (aX2 - aX1) / steps, (aY2 - aY1) / steps);
		}
		Touch(TouchPhase.Ended, aX2, aY2);
	}

	private static void AddScenes()
	{
		// Each scene name maps to a delegate that creates that scene's objects; every scene except
		// Promotion starts with a camera.
		Engine.Scenes["Splash"] = delegate {
			AddCamera();
			new GameObject("Splash", "Untagged").AddComponent<Splash>();
			AddAudioPlayer("Audio", new AudioClip("menu", 60), true);
			AddAudioPlayer("AudioPlayer", new AudioClip("crash", 1), false);
			AddAudioPlayer("HelicopterSound", new AudioClip("helicopter", 1), false);
			// This object is tagged ZneGifLoader, the tag BannerAddImp looks up in Start to find
			// the loader.
			new GameObject("ZneGifLoader", "ZneGifLoader").AddComponent<ZneGifLoader>();
		};
		Engine.Scenes["MainMenu"] = delegate {
			AddCamera();
			GameObject menu = new GameObject("Menu", "Untagged");
			menu.AddComponent<Menu>();
			menu.AddComponent<SoundPopup>();
			menu.AddComponent<RateUsDropDown>();
			menu.AddComponent<ScoreScene>();
		};
		Engine.Scenes["BgScreen"] = delegate {
			AddCamera();
			new GameObject("SelectBG", "Untagged").AddComponent<SelectBG>();
		};
		Engine.Scenes["GamePlay"] = delegate {
			AddCamera();
			GameObject game = new GameObject("GamePlay", "Untagged");
			SetField(game.AddComponent<GamePlay>(), "_SoundClip", new AudioClip[] {
				new AudioClip("alarm", 1), new AudioClip("gameover", 1), new AudioClip("highscore", 1), new AudioClip("landing", 1)
			});
			game.AddComponent<AudioSource>();
			game.AddComponent<ParticleEmitter>();
			game.AddComponent<ParticleEmitter>();
		};
		Engine.Scenes["GameOver"] = delegate {
			AddCamera();
			GameObject gameOver = new GameObject("GameOver", "Untagged");
			gameOver.AddComponent<GameOver>();
			// countries.txt is read from Engine.ResourcesPath each time the GameOver scene is
			// built.
			SetField(gameOver.AddComponent<SubmitScore>(), "_TextAsset", new TextAsset(File.ReadAllText(Path.Combine(Engine.ResourcesPath, "countries.txt"))));
			gameOver.AddComponent<BannerAddImp>();
			gameOver.AddComponent<AddFullFrame>();
		};
		Engine.Scenes["LevelComplete"] = delegate {
			AddCamera();
			GameObject levelComplete = new GameObject("LevelComplete", "Untagged");
			levelComplete.AddComponent<LevelComplete>();
			levelComplete.AddComponent<BannerAddImp>();
			levelComplete.AddComponent<AddFullFrame>();
		};
		// Promotion's builder adds nothing, not even a camera.
		Engine.Scenes["Promotion"] = delegate {
		};
	}

	private static void AddCamera()
	{
		new GameObject("Main Camera", "MainCamera").AddComponent<Camera>();
	}

	private static void AddAudioPlayer(string aTag, AudioClip aClip, bool aLoop)
	{
		GameObject player = new GameObject(aTag, aTag);
		SetField(player.AddComponent<AudioPlayer>(), "_Sound", aClip);
		player.AddComponent<AudioSource>().loop = aLoop;
	}

	/// <summary>
	/// Inspector values are private [SerializeField] fields, set here as Unity's scene loading does.
	/// </summary>
	private static void SetField(object aComponent, string aField, object aValue)
	{
		// GetType() with NonPublic finds private fields declared on the component's own class, not
		// private fields of a base class. A name that is not found makes GetField return null, and
		// SetValue then throws NullReferenceException.
		aComponent.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aComponent, aValue);
	}
}
