/*
 * Drives whole game runs from command scripts: GameRun.Start takes semicolon-separated commands
 * (wait, tap, drag, hold, key, type, screen) plus settings, and the tests search its output lines
 * with IndexOf, using a start index to check the order in which scenes, textures, labels, sounds,
 * links and banner changes appear. The script constants build on one another, from the menu to a
 * level, to Classic play, to a crash. Prefs writes the prefs file a run reads and saves to, and
 * Stored reads it back afterwards. FlyingInProcessTests runs Program in this process instead and
 * feeds touches to Engine one frame at a time through reflection on private fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The menu, background select, the game's modes, flying, pause and the round-end screens.</summary>
	public class ScreenTests
	{
		/// <summary>
		/// Waits out the opening 3.1 s, then taps the first screen at (300,425) to reach the menu.
		/// </summary>
		const string ToMenu = "wait 3.1; tap 300 425; wait 0.2; ";
		/// <summary>
		/// Opens the background pick and taps level 1's picture; level 2's is tapped at (399,164)
		/// elsewhere.
		/// </summary>
		internal const string ToLevel1 = ToMenu + "tap 600 140; wait 0.1; tap 140 160; wait 1; ";
		/// <summary>
		/// The top mode button starts Classic; Target is tapped at y 240 and Timer at y 335.
		/// </summary>
		internal const string Classic = ToLevel1 + "tap 400 140; ";
		/// <summary>
		/// Waits for two aircraft, drags both to the same point (480,60) so they collide, then
		/// records a frame with "screen" and waits for game over.
		/// </summary>
		internal const string Crash = Classic + "wait 10; drag 110 81 480 60; drag 816 70 480 60; wait 10; screen; wait 3; ";
		// Seed 3 (GAME_SEED): no crash within the minute.
		internal const string TimerOneMinute = ToLevel1 + "tap 400 335; wait 1; tap 370 110; wait 64; screen; ";

		/// <summary>Settings with a prefs file holding the given lines, as a device keeps them.</summary>
		internal static Dictionary<string, string> Prefs(string aContent, Dictionary<string, string> aSettings = null)
		{
			// Always uses the shared prefs path from GameRun.SharedPrefs and overwrites the file,
			// so each call replaces what earlier runs stored; a given aSettings is changed in
			// place and returned.
			Dictionary<string, string> settings = aSettings ?? new Dictionary<string, string>();
			settings["GAME_PREFS"] = GameRun.SharedPrefs()["GAME_PREFS"];
			File.WriteAllText(settings["GAME_PREFS"], aContent);
			return settings;
		}

		static string Stored(Dictionary<string, string> aSettings) => File.ReadAllText(aSettings["GAME_PREFS"]);

		[Fact]
		public void MenuButtonsOpenTheirPagesAndEscapeLeavesForPromotion()
		{
			// One run visits Score, About, Help, both link buttons and the pick, escaping back to
			// the menu each time, and ends with two escapes.
			GameRun run = GameRun.Start(ToMenu + "tap 600 225; wait 0.5; screen; key escape; wait 0.2; tap 568 440; wait 0.1; screen; key escape; wait 0.1; screen; "
				+ "tap 660 440; wait 0.1; screen; key escape; wait 0.1; tap 600 305; wait 0.1; tap 480 440; wait 0.1; screen; "
				+ "tap 600 140; wait 0.1; key escape; wait 0.1; key escape; wait 0.1");
			int about = run.IndexOf("texture Menu/about 0,0,800,480"), help = run.IndexOf("texture Menu/help 0,0,800,480");
			// Help must come after a menu background drawn after About, which shows escape led
			// back to the menu in between.
			Assert.True(run.Has("texture ScoreScreen/scorebg 0,0,800,480") && about > 0 && help > run.IndexOf("texture Menu/bg", about), run.ToString());
			Assert.True(run.Has("url http://gamestudio.example/UC.ASPX?type=2") && run.Has("url https://www.facebook.com/pages/Game-Studio/"), run.ToString());
			// The pick must come after the menu that follows Help, and escape from it must reload
			// MainMenu.
			int play = run.IndexOf("scene BgScreen", run.IndexOf("texture Menu/bg", help));
			Assert.True(play > 0 && run.IndexOf("scene MainMenu", play) > play, run.ToString());
			// The run's last two lines show that escape on the menu hides the top banner and loads
			// Promotion.
			Assert.Equal(new[] { "banner top hidden", "scene Promotion" }, run.Lines.Skip(run.Lines.Count - 2));
		}

		[Fact]
		public void BackgroundPickPlaysOnThatLevelsRunwaysAndEscapeReturnsToTheMenu()
		{
			// Level 2's first runway (96,346,70,50) lies where level 1 has none.
			GameRun run = GameRun.Start(ToMenu + "tap 600 140; wait 0.1; tap 399 164; wait 1; tap 400 140; wait 6; drag 107 15 130 375; wait 40; screen");
			Assert.True(run.Has("play landing") && run.Has("label <color=white>001</color>"), run.ToString());
			GameRun back = GameRun.Start(ToMenu + "tap 600 140; wait 0.1; key escape; wait 0.1");
			Assert.True(back.IndexOf("scene MainMenu", back.IndexOf("scene BgScreen")) > 0, back.ToString());
		}

		[Fact]
		public void ModePickerStartsClassicAtOnceTargetAfterOkAndTimerForTheChosenMinutes()
		{
			GameRun classic = GameRun.Start(Classic + "wait 0.1; screen");
			Assert.True(classic.Has("texture GameScreen/scorestrip2") && classic.Has("label <color=white>000</color>"), classic.ToString());
			// A stored Target of 3 asks for 15 landings: five per target step, as 1 asks for 5
			// below.
			GameRun target = GameRun.Start(ToLevel1 + "tap 400 240; wait 1.5; screen; tap 406 358; wait 0.5; screen; wait 1.5; screen", Prefs("Target\t3\n"));
			// Play starts once the panel, OK with it, has slid out to the right.
			int sliding = target.IndexOf("texture GameScreen/ok 616,333,120,50", target.IndexOf("texture GameScreen/ok 346,333,120,50"));
			Assert.True(target.Has("label <color=white>    Land 15 Aircrafts </color>") && sliding > 0, target.ToString());
			Assert.True(target.IndexOf("texture GameScreen/scorestrip2") > sliding && target.Has("label <color=white>015</color>"), target.ToString());
			// (370,175) picks two minutes, as (370,110) in TimerOneMinute picks one; two seconds
			// later the clock must read 00:01:58.
			GameRun timer = GameRun.Start(ToLevel1 + "tap 400 335; wait 1; screen; tap 370 175; wait 1.3; screen; wait 2; screen");
			int start = timer.IndexOf("label <color=white>00:02:00</color>");
			Assert.True(timer.Count("texture GameScreen/timeButton/") == 5 && start > 0 && timer.IndexOf("label <color=white>00:01:58</color>") > start, timer.ToString());
		}

		[Fact]
		public void PlaneDraggedToItsRunwayLandsParksAndScores()
		{
			Dictionary<string, string> prefs = Prefs("");
			// Dragging the entering aircraft onto the runway and waiting 35 s gives one landing,
			// which stores UnLockStar 1.
			GameRun run = GameRun.Start(Classic + "wait 6; drag 107 15 580 300; wait 35; screen", prefs);
			Assert.True(run.Has("play landing") && run.Has("label <color=white>001</color>") && !run.Has("error"), run.ToString());
			Assert.Contains("UnLockStar\t1", Stored(prefs));
		}

		[Fact]
		public void HelicopterDraggedOntoTheHelipadLands()
		{
			// Seed 6: the second new aircraft, from the left at about 18 s, is a helicopter.
			GameRun run = GameRun.Start(Classic + "wait 25; drag 25 340 250 400; wait 10; screen", new Dictionary<string, string> { { "GAME_SEED", "6" } });
			Assert.True(run.Has("play helicopter") && run.Has("label <color=white>001</color>"), run.ToString());
		}

		[Fact]
		public void AircraftBroughtTogetherAreMarkedAlarmCrashAndLoadGameOverWhereTheBannerShows()
		{
			GameRun run = GameRun.Start(Crash);
			int alarm = run.IndexOf("play alarm"), over = run.IndexOf("scene GameOver");
			// Both aircraft are drawn red after the alarm, and GameOver loads only after the crash
			// sound.
			Assert.True(alarm > 0 && run.Count("texture fighters/RED") == 2 && over > run.IndexOf("play crash", alarm), run.ToString());
			// The top banner: shown with the menu, hidden on the pick, shown on GameOver.
			int pick = run.IndexOf("scene BgScreen");
			Assert.True(run.IndexOf("banner top shown") < pick && run.IndexOf("banner top hidden", pick) > pick && run.IndexOf("banner top shown", over) > over, run.ToString());
		}

		[Fact]
		public void HoldingTheSpeedButtonMovesAircraftTwiceAsFar()
		{
			float Moved(GameRun aRun)
			{
				// Takes the y of each fighters/2 texture, one per capture, so the difference is
				// how far it moved between the two captures.
				int[] y = aRun.Lines.Select(l => Regex.Match(l, @"^texture fighters/2 [-\d.]+,(-?\d+)")).Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).ToArray();
				Assert.True(y.Length == 2, aRun.ToString());
				return y[1] - y[0];
			}
			float normal = Moved(GameRun.Start(Classic + "wait 2; screen; wait 3; screen"));
			float fast = Moved(GameRun.Start(Classic + "wait 2; screen; hold 736 438 3; screen"));
			// Normal above 30 px means the aircraft did move; 1.8 rather than 2 leaves room for
			// frame timing.
			Assert.True(normal > 30 && fast > 1.8 * normal, normal + " " + fast);
		}

		[Fact]
		public void SettingsStoreModeAndTheChosenNumberOfAircraftCapsTheGame()
		{
			// Seed 3: with the default cap of 7, a seventh aircraft comes at about 53 s, before any crash.
			Dictionary<string, string> settings = Prefs("");
			settings["GAME_SEED"] = "3";
			// Opens settings at (760,40), picks the 6-aircraft option at (399,130), then captures
			// once a second for 60 s.
			GameRun run = GameRun.Start(Classic + "wait 1; tap 760 40; wait 0.1; screen; tap 399 130; " + string.Concat(Enumerable.Repeat("wait 1; screen; ", 60)), settings);
			Assert.True(run.Has("texture GameScreen/setting/1a 339,100,120,60"), run.ToString());
			List<int> aircraft = new List<int>();
			// Each scorestrip2 texture starts a new capture, and the aircraft textures after it
			// are counted toward that capture.
			foreach (string line in run.Lines) {
				if (line.StartsWith("texture GameScreen/scorestrip2"))
					aircraft.Add(0);
				else if (aircraft.Count > 0 && Regex.IsMatch(line, @"^texture (fighters/\d|HELICOPTER/)"))
					aircraft[aircraft.Count - 1]++;
			}
			// More than 55 captures must be in play, and the most aircraft on screen at once must
			// be exactly 6.
			Assert.True(aircraft.Count > 55 && aircraft.Max() == 6, string.Join(" ", aircraft));
			Assert.Contains("GameMode\t0\nMaxPlaneOnScreen\t6", Stored(settings));
		}

		[Fact]
		public void TargetReachedRaisesTheTargetAndGoesStraightToTheNext()
		{
			// A stored target of 0 landings is reached as soon as play starts.
			Dictionary<string, string> prefs = Prefs("Target\t0\n");
			GameRun run = GameRun.Start(ToLevel1 + "tap 400 240; wait 1.5; tap 406 358; wait 5; screen", prefs);
			// The second GamePlay load is the next round, which started once the target of 0 was
			// met.
			int next = run.IndexOf("scene GamePlay", run.IndexOf("scene GamePlay") + 1);
			Assert.True(next > 0 && run.IndexOf("label <color=white>    Land 5 Aircrafts </color>", next) > next, run.ToString());
			Assert.True(run.IndexOf("texture GameScreen/unlimited -295,103,250,80", next) > next, run.ToString());
			// The target rises from 0 to 1, and the next round asks for 5 landings.
			Assert.Contains("Target\t1", Stored(prefs));
		}

		[Fact]
		public void PauseScreenButtonsSoundAndBanner()
		{
			using (ServerRun server = new ServerRun()) {
				// Escape pauses the game; the taps then open the promotion, turn the sound off and
				// on, share, resume, and finally leave with escapes.
				GameRun run = GameRun.Start(Classic + "wait 1; key escape; wait 0.5; screen; tap 140 240; wait 0.1; tap 750 435; wait 0.1; screen; tap 750 435; wait 0.1; "
					+ "tap 635 340; wait 0.1; tap 635 185; wait 0.5; screen; key escape; wait 0.2; tap 635 263; wait 0.2; key escape; wait 0.2; key escape; wait 0.2", server.Settings());
				int pause = run.IndexOf("texture pause/pauseBg 0,0,800,480");
				Assert.True(pause > 0 && run.IndexOf("texture pause/ccc 715,400,70,70") > pause, run.ToString());
				// The promotion tap opens a store page; "stop menu" after it shows the sound
				// turned off, and the sound icon is drawn after that.
				int banner = run.IndexOf("url market://details?id=com.example.promo.", pause);
				int off = run.IndexOf("stop menu", banner);
				Assert.True(banner > 0 && off > 0 && run.IndexOf("texture pause/sound 715,400,70,70", off) > off, run.ToString());
				// The share intent comes after the music plays again, and play resumes after it.
				int share = run.IndexOf("share android.intent.action.SEND text/plain", run.IndexOf("play menu", off));
				int resume = run.IndexOf("texture GameScreen/scorestrip2", share);
				Assert.True(share > 0 && resume > 0 && run.IndexOf("scene GamePlay", resume) > 0, run.ToString());
				Assert.Equal(new[] { "banner top shown", "scene BgScreen" }, run.Lines.Skip(run.Lines.Count - 2));
			}
		}

		[Fact]
		public void RateUsPopupFromGameOverLikesAndSuggests()
		{
			// Each pair is a tap position on the rate-us popup and the link that tap must open.
			foreach (string[] button in new[] { new[] { "400 356", "url market://details?id=APP_PACKAGE_ID" }, new[] { "399 405", "url mailto:support@studio.example?subject=" } }) {
				Dictionary<string, string> prefs = Prefs("");
				GameRun run = GameRun.Start(Crash + "tap 613 322; wait 0.5; screen; tap " + button[0] + "; wait 0.1", prefs);
				Assert.True(run.Has("texture rateus/Rate-Us 0,0,800,480") && run.Has(button[1]), run.ToString());
				// Either choice stores rate as 1000.
				Assert.Contains("rate\t1000", Stored(prefs));
			}
		}

		[Fact]
		public async Task TimerRoundEndsOnLevelCompleteWithScoresTopEntryAndButtons()
		{
			using (ServerRun server = new ServerRun()) {
				// One entry is stored on the server first, so LevelComplete has a top entry to
				// show.
				using (HttpClient http = new HttpClient())
					await http.GetStringAsync(server.Address + "/score/TopTenScore.aspx?Gamecode=AirTrafficRush2_U_Android&Name=Ann&Country=France&Score=40");
				// Both buttons on LevelComplete must lead back to GamePlay after a share.
				foreach (string button in new[] { "613 177", "613 252" }) {
					Dictionary<string, string> settings = Prefs("", server.Settings());
					settings["GAME_SEED"] = "3";
					GameRun run = GameRun.Start(TimerOneMinute + "tap 613 322; wait 0.1; tap " + button + "; wait 0.1", settings);
					int complete = run.IndexOf("scene LevelComplete");
					foreach (string label in new[] { "White>Name     : Ann", "White>Country : France", "White>Score    : 40", "white>Current : 000", "white>Best      : 000" })
						Assert.True(complete > 0 && run.IndexOf("label <color=" + label + "</color>", complete) > 0, label + "\n" + run);
					int share = run.IndexOf("share android.intent.action.SEND text/plain", complete);
					Assert.True(share > 0 && run.Lines[share].EndsWith("all. https://play.google.com/store/apps/details?id=com.gamestudio.airtrafficrush2"), run.ToString());
					Assert.True(run.IndexOf("scene GamePlay", share) > share, run.ToString());
					// After a timer round the stored target reads 3.
					Assert.Contains("Target\t3", Stored(settings));
				}
			}
		}
	}

	/// <summary>Flying where the input commands cannot reach: two fingers at once, two landings in one frame.</summary>
	[Collection("InProcess")]
	public class FlyingInProcessTests
	{
		/// <summary>Runs the commands in this process and gives the playing screen's aircraft list.</summary>
		static List<PlanSuper> Play(string aInput)
		{
			// PlayerPrefs last for the test process here: rated, so no rate-us step comes in the way.
			PlayerPrefs.SetInt("RatedApp", 1);
			// Program.Run reads one command per line, so "; " becomes a newline; the game's output
			// is thrown away.
			Program.Run(new StringReader(aInput.Replace("; ", "\n")), new StringWriter());
			// Engine's private static object list holds the live objects; Single requires exactly
			// one with a GamePlay.
			List<GameObject> objects = (List<GameObject>)typeof(Engine).GetField("mObjects", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			GamePlay game = objects.Select(o => o.GetComponent<GamePlay>()).Single(g => g != null);
			// No other aircraft comes in while the test's own fly.
			typeof(GamePlay).GetField("maxPlane", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 0);
			// The list returned is the game's own, so adding or clearing items changes what the
			// next frames fly.
			return (List<PlanSuper>)typeof(GamePlay).GetField("mListPlane", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
		}

		static UnityEngine.Touch Finger(int aId, TouchPhase aPhase, float aX, float aY)
		{
			// Unity measures touch y from the bottom, so y is flipped against Screen.height to
			// keep the scripts' top-down coordinates.
			return new UnityEngine.Touch { fingerId = aId, phase = aPhase, position = new Vector2(aX, Screen.height - aY), deltaTime = Engine.FrameTime };
		}

		static void Frame(params UnityEngine.Touch[] aTouches)
		{
			// The touches given hold for this one frame only; Frame() with no arguments passes an
			// empty array, so no finger is down.
			Engine.SetInput(aTouches, null);
			Engine.Frame();
		}

		[Fact]
		public void AHelicopterDraggedToTheHelipadLandsWhileASecondFingerMovesAndLifts()
		{
			List<PlanSuper> aircraft = Play(ScreenTests.Classic + "wait 1");
			Helicopter helicopter = new Helicopter();
			// Leaves the new helicopter as the only aircraft, so the score can come only from it.
			aircraft.Clear();
			aircraft.Add(helicopter);
			// Flies up to 900 frames until the helicopter is inside (100,100)–(700,380), where a
			// finger can take it.
			for (int i = 0; i < 900 && !new Rect(100, 100, 600, 280).Contains(helicopter.mRectPlanTouch.center); i++)
				Frame();
			Vector2 from = helicopter.mRectPlanTouch.center, to = GameModel.mRectPathHeliCopter[0].center;
			// Both fingers touch down in the same frame, finger 1 away from the helicopter.
			Frame(Finger(0, TouchPhase.Began, from.x, from.y), Finger(1, TouchPhase.Began, 700, 400));
			for (int i = 1; i <= 30; i++) {
				// Moves finger 0 in 30 equal steps from the helicopter to the first helipad; at i
				// = 15 it is halfway.
				UnityEngine.Touch drag = Finger(0, TouchPhase.Moved, from.x + (to.x - from.x) * i / 30, from.y + (to.y - from.y) * i / 30);
				if (i <= 15)
					Frame(drag, Finger(1, i < 15 ? TouchPhase.Moved : TouchPhase.Ended, 700 - i * 10, 400));
				else
					Frame(drag);
			}
			Frame(Finger(0, TouchPhase.Ended, to.x, to.y));
			// Gives the helicopter up to 300 frames to land and score.
			for (int i = 0; i < 300 && GamePlay.mGameScore == 0; i++)
				Frame();
			Assert.Equal(1, GamePlay.mGameScore);
		}

		[Fact]
		public void TwoLandingsInOneFrameReachTheTarget()
		{
			// Target 1 asks for 5 landings.
			PlayerPrefs.SetInt("Target", 1);
			List<PlanSuper> aircraft = Play(ScreenTests.ToLevel1 + "tap 400 240; wait 1.5; tap 406 358; wait 1.5");
			aircraft.Add(new AirPlane(0));
			GamePlay.mGameScore = 4;
			// Index 0 holds the aircraft already in play; with the score at 4, both are removed in
			// the same frame, which takes the score past 5 without stopping on it.
			aircraft[0].isPlanStateRemoval = aircraft[1].isPlanStateRemoval = true;
			for (int i = 0; i < 300 && PlayerPrefs.GetInt("Target") == 1; i++)
				Frame();
			// The target must still rise to 2 even though the score went past the goal.
			Assert.Equal(2, PlayerPrefs.GetInt("Target"));
		}
	}
}
