/*
 * Tests the screens that talk to a local score and promotion server run by ServerRun, sometimes
 * behind a FrontServer that records requests and can replace chosen answers. ServerJob holds the
 * shared pieces: scripts that reach the menu, a crash, and the submit popup; With, which gives
 * each run its own temporary prefs file; Seed, which stores a top-ten entry on the server before a
 * run; and TexturesAt, which picks out what was drawn at one rectangle. Each test starts its runs
 * with GameRun.Start and checks the output lines and the prefs left behind.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
	/// <summary>Inputs and set-up shared by the server-backed screens' tests.</summary>
	static class ServerJob
	{
		/// <summary>
		/// Taps the first screen at x 480, where ScreenTests taps at x 300.
		/// </summary>
		public const string ToMenu = "wait 3.1; tap 480 425; wait 0.2; ";
		/// <summary>
		/// Waits 13 s after the two drags, so the run is on the game over screen when the script
		/// goes on.
		/// </summary>
		public const string Crash = ToMenu + "tap 600 140; wait 0.1; tap 140 160; wait 1; tap 400 140; wait 10; drag 110 81 480 60; drag 816 70 480 60; wait 13; ";
		public const string OpenSubmit = Crash + "tap 600 170; wait 0.5; ";
		/// <summary>
		/// Taps the popup's submit button and captures the answer.
		/// </summary>
		public const string SubmitAndShow = OpenSubmit + "tap 400 390; wait 0.5; screen; ";

		/// <summary>The settings with a fresh prefs file holding aPrefs ("key\tvalue" lines).</summary>
		public static Dictionary<string, string> With(Dictionary<string, string> aSettings, string aPrefs)
		{
			// Copies aSettings so the caller's dictionary keeps its own prefs path; the GUID gives
			// every call a new file.
			Dictionary<string, string> settings = new Dictionary<string, string>(aSettings);
			settings["GAME_PREFS"] = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid() + ".prefs");
			File.WriteAllText(settings["GAME_PREFS"], aPrefs);
			return settings;
		}

		public static string Prefs(Dictionary<string, string> aSettings)
		{
			return File.ReadAllText(aSettings["GAME_PREFS"]);
		}

		public static void Seed(ServerRun aServer, string aName, string aCountry, int aScore)
		{
			using (HttpClient client = new HttpClient())
				client.GetStringAsync(aServer.Address + "/score/TopTenScore.aspx?Gamecode=AirTrafficRush2_U_Android&Name=" + aName + "&Country=" + aCountry + "&Score=" + aScore).Wait();
		}

		/// <summary>Names of the textures drawn at aRect, in order.</summary>
		public static List<string> TexturesAt(GameRun aRun, string aRect)
		{
			// The name is the second space-separated word of each "texture" line that ends with
			// the rectangle.
			return aRun.Lines.Where(l => l.StartsWith("texture ") && l.EndsWith(" " + aRect)).Select(l => l.Split(' ')[1]).ToList();
		}
	}

	/// <summary>The promotion on the sound popup, fed by the server's list, and the ad status.</summary>
	public class PromotionTests
	{
		/// <summary>
		/// The rectangle the promotion picture is drawn in.
		/// </summary>
		const string Picture = "229,19,340,280";

		[Fact]
		public void ArrowsPageThePromotionWhoseTwoFramesAlternateAndATapOpensItsStorePage()
		{
			using (ServerRun server = new ServerRun()) {
				Dictionary<string, string> prefs = server.Settings();
				// Shares one prefs file between both runs, so the second must open on the page the
				// first one left.
				prefs["GAME_PREFS"] = GameRun.SharedPrefs()["GAME_PREFS"];
				// Eight captures half a second apart show the frames changing, then the right
				// arrow turns the page and a tap on the picture opens it.
				GameRun first = GameRun.Start("wait 3.1; " + string.Concat(Enumerable.Repeat("wait 0.5; screen; ", 8))
					+ "tap 610 400; wait 0.5; screen; tap 400 100; wait 0.1", prefs);
				List<string> shown = ServerJob.TexturesAt(first, Picture);
				Assert.True(first.Has("texture AdsPopupModule/left_241x312 241,312,40,40") && first.Has("texture AdsPopupModule/right_523x312 523,312,40,40"), first.ToString());
				List<string> frames = shown.Take(8).ToList();
				// The first eight pictures are all 200x150 and exactly two different textures, so
				// the page's two frames alternate.
				Assert.True(frames.All(t => t.EndsWith("(200x150)")) && frames.Distinct().Count() == 2, first.ToString());
				Assert.EndsWith("(180x150)", shown.Last());
				// The tap on the second page opens that page's store link.
				Assert.Equal("url market://details?id=com.example.promo.two", first.Lines.Last());

				GameRun second = GameRun.Start("wait 3.5; screen; tap 200 300; wait 0.5; screen", prefs);
				shown = ServerJob.TexturesAt(second, Picture);
				Assert.EndsWith("(180x150)", shown[0]);
				Assert.EndsWith("(200x150)", shown[1]);

				// The list is asked for with the network's country; a page whose picture fails leaves
				// the arrows working.
				using (FrontServer front = new FrontServer(server.Address, url => url == "/promotion/images/promo2.png" ? (404, "") : null)) {
					Dictionary<string, string> settings = front.Settings();
					settings["GAME_COUNTRY"] = "ca";
					GameRun failed = GameRun.Start("wait 3.5; tap 610 400; wait 0.5; tap 610 400; wait 0.5; screen", settings);
					// After two right-arrow taps the 160x150 page shows, so paging went past the
					// page whose picture failed.
					Assert.EndsWith("(160x150)", ServerJob.TexturesAt(failed, Picture).Last());
					Assert.Contains("/promotion/promotion.php?ccode=ca", front.Requests);
				}
			}
		}

		[Fact]
		public void InstalledPackagesAreLeftOutAndASingleItemShowsNoArrows()
		{
			using (ServerRun server = new ServerRun()) {
				// The package passed to Settings counts as installed, so its page is left out and
				// the list starts at the 180x150 page.
				GameRun two = GameRun.Start("wait 3.5; screen", server.Settings("com.example.promo.one"));
				Assert.EndsWith("(180x150)", ServerJob.TexturesAt(two, Picture)[0]);
				Assert.True(two.Has("texture AdsPopupModule/right_523x312"), two.ToString());

				// With two packages installed only one page is left: no arrows are drawn, and a
				// tap on the picture opens the remaining page.
				GameRun one = GameRun.Start("wait 3.5; screen; tap 543 332; wait 0.5; screen; tap 400 100; wait 0.1", server.Settings("com.example.promo.one,com.example.promo.two"));
				Assert.True(ServerJob.TexturesAt(one, Picture).All(t => t.EndsWith("(160x150)")), one.ToString());
				Assert.False(one.Has("texture AdsPopupModule/right") || one.Has("texture AdsPopupModule/left"), one.ToString());
				Assert.Equal("url market://details?id=com.example.promo.three", one.Lines.Last());
			}
		}

		[Fact]
		public void WithoutServerTheDefaultPictureStaysWithoutArrows()
		{
			GameRun run = GameRun.Start("wait 3.1; tap 543 332; wait 1; screen");
			// Without a server only the default picture is drawn at that rectangle.
			Assert.Equal(new List<string> { "AdsPopupModule/default_229x19" }, ServerJob.TexturesAt(run, Picture));
			Assert.False(run.Has("texture AdsPopupModule/right") || run.Has("texture AdsPopupModule/left"), run.ToString());
		}

		[Fact]
		public void AdStatusThreeMakesTheFullVersionWithoutBanner()
		{
			// With ad status "3" the menu plays but the top banner never shows; the default status
			// shows it.
			using (ServerRun server = new ServerRun("3")) {
				GameRun run = GameRun.Start("wait 3.1; tap 300 425; wait 0.2", server.Settings());
				Assert.True(run.Has("play menu") && !run.Has("banner top shown"), run.ToString());
			}
			using (ServerRun server = new ServerRun()) {
				Assert.True(GameRun.Start("wait 3.1; tap 300 425; wait 0.2", server.Settings()).Has("banner top shown"));
			}
		}
	}

	/// <summary>The score screen reached by the menu's Score.</summary>
	public class ScoreScreenTests
	{
		const string ToScore = ServerJob.ToMenu + "tap 600 225; wait 0.5; ";

		[Fact]
		public void ShowsLeaderAndPlayerListsAllWithFlagsAndKeepsTheEditedName()
		{
			using (ServerRun server = new ServerRun()) {
				ServerJob.Seed(server, "alice", "India", 50);
				ServerJob.Seed(server, "carl", "United_States", 30);
				Dictionary<string, string> prefs = ServerJob.With(server.Settings(), "PlayerName\tAnn\nLocalHighScore\t7\n");
				// Captures the score screen, taps (217,442) and escapes back, then taps (597,442)
				// to edit the name, types, and escapes.
				GameRun run = GameRun.Start(ToScore + "screen; tap 217 442; wait 0.5; screen; key escape; wait 0.1; tap 597 442; wait 0.1; type Zed; wait 0.1; screen; key escape; wait 0.1; screen", prefs);
				// The leader's name comes out capitalised, underscores in a country become spaces,
				// the keyboard opens with the stored name, and the edited name replaces it.
				string[] expected = {
					"label <color=white> Alice</color> @ 182,321,200,60", "label <color=white> India</color> @ 182,354,200,60", "label <color=white> 50</color> @ 182,386,200,60",
					"label <color=white> Ann</color> @ 539,321,200,60", "label <color=white> 7</color> @ 539,355,200,60",
					"label <color=White>Carl</color>", "label <color=White>United States</color>", "label <color=White>30</color>",
					"keyboard Ann", "label <color=white> Zed</color> @ 539,321,200,60"
				};
				foreach (string line in expected)
					Assert.True(run.Has(line), line + "\n" + run);
				// The leader's flag is a downloaded 84x84 texture.
				Assert.Matches(@"^new#\d+\(84x84\)$", ServerJob.TexturesAt(run, "159,217,84,84")[0]);
				Assert.Single(ServerJob.TexturesAt(run, "5,60.8,60,40"));
				// The menu background is drawn after the keyboard, so escape left the score
				// screen.
				Assert.True(run.IndexOf("texture Menu/bg") > run.IndexOf("keyboard"), run.ToString());

				// A second run with the same prefs file must still show the edited name.
				GameRun again = GameRun.Start(ServerJob.ToMenu + "tap 620 32; wait 0.2; tap 600 225; wait 0.5; screen", prefs);
				Assert.True(again.Has("label <color=white> Zed</color> @ 539,321,200,60"), again.ToString());
			}
		}

		[Fact]
		public void PlayerNameIsShownCapitalisedAndAnEmptyOneAsNotFound()
		{
			GameRun bob = GameRun.Start(ToScore + "screen", ServerJob.With(new Dictionary<string, string>(), "PlayerName\tbob\n"));
			// A stored lowercase name is shown capitalised, and an empty one as "Not Found".
			Assert.True(bob.Has("label <color=white> Bob</color> @ 539,321,200,60"), bob.ToString());
			GameRun empty = GameRun.Start(ToScore + "screen", ServerJob.With(new Dictionary<string, string>(), "PlayerName\t\n"));
			Assert.True(empty.Has("label <color=white> Not Found</color> @ 539,321,200,60"), empty.ToString());
		}
	}

	/// <summary>The game over screen reached by a crash.</summary>
	public class GameOverTests
	{
		[Fact]
		public void ShowsTheLeaderAndScoresKeepsTheBestAddsStarsAndReplays()
		{
			using (ServerRun server = new ServerRun())
			using (FrontServer front = new FrontServer(server.Address)) {
				ServerJob.Seed(server, "alice", "India", 50);
				// Starts with three stars and a best of 5.
				Dictionary<string, string> prefs = ServerJob.With(front.Settings(), "star\t3\nLocalHighScore\t5\n");
				// Lands one aircraft for a score of 1, crashes two others at (400,200), then taps
				// replay at (600,250).
				GameRun run = GameRun.Start(ServerJob.ToMenu + "tap 600 140; wait 0.1; tap 140 160; wait 1; tap 400 140; wait 6; drag 107 15 580 300; wait 30; "
					+ "drag 198 364 400 200; drag 413 5 400 200; wait 15; screen; tap 600 250; wait 0.1", prefs);
				string[] expected = {
					"label <color=White>   Name : Alice</color>", "label <color=White>Country : India</color>", "label <color=White>   Score : 50</color>",
					"label <color=white>Current : 001</color>", "label <color=white>    Best : 005</color>"
				};
				foreach (string line in expected)
					Assert.True(run.Has(line), line + "\n" + run);
				Assert.Matches(@"^new#\d+\(84x84\)$", ServerJob.TexturesAt(run, "185,85,84,84")[0]);
				// The leader's flag is asked for once, not again after each answer.
				Assert.Single(front.Requests, r => r.StartsWith("/CountryFlag/Getflag.aspx?country=India"));
				Assert.Matches(@"^new#\d+\(\d+x150\)$", ServerJob.TexturesAt(run, "300,100,200,100")[0]);
				Assert.True(run.IndexOf("scene GamePlay", run.IndexOf("scene GameOver")) > 0, run.ToString());
				string stored = ServerJob.Prefs(prefs);
				// Game over adds one star, 3 to 4, and leaves the best at 5.
				Assert.Contains("star\t4\n", stored);
				Assert.Contains("LocalHighScore\t5\n", stored);
			}
		}

		[Fact]
		public void SubmitNeedsABestAboveZeroRateUsOpensAndEscapeLeaves()
		{
			// With no server and a best of 0, tapping Submit opens no popup; (600,330) opens
			// rate-us, and two escapes lead back to game over and then to BgScreen.
			GameRun run = GameRun.Start(ServerJob.OpenSubmit + "screen; tap 600 330; wait 0.2; screen; key escape; wait 0.1; screen; key escape; wait 0.1");
			Assert.True(run.Has("label <color=white>    Best : 000</color>") && !run.Has("texture SubmitPopup/popup"), run.ToString());
			int rateUs = run.IndexOf("texture rateus/Rate-Us 0,0,800,480");
			Assert.True(rateUs > 0 && run.IndexOf("texture GameOver/bg", rateUs) > 0, run.ToString());
			Assert.Equal("scene BgScreen", run.Lines.Last());
		}
	}

	/// <summary>The submit score popup opened by Submit on game over.</summary>
	public class SubmitScoreTests
	{
		const string Alert = "label <color=White>";
		/// <summary>
		/// Prefs with a name, a best of 5 and a stored country.
		/// </summary>
		const string Player = "PlayerName\tbob\nLocalHighScore\t5\nCountry\tIndia\n";

		[Fact]
		public void FormAsksTheCountryEditsNameAndCountryAndEscapeCloses()
		{
			using (ServerRun server = new ServerRun()) {
				Dictionary<string, string> prefs = ServerJob.With(server.Settings(), "PlayerName\tbob\nLocalHighScore\t5\n");
				// Taps the name field and types, opens the country list and captures it, picks a
				// country at (400,372), then escapes.
				GameRun run = GameRun.Start(ServerJob.OpenSubmit + "screen; tap 236 149; wait 0.1; type Zed; wait 0.1; tap 236 292; wait 0.1; screen; tap 400 372; wait 0.2; screen; key escape; wait 0.1; screen", prefs);
				// With no Country stored the field still shows Canada before any pick.
				Assert.True(run.Has("label <color=White>bob</color> @ 300,140.1,400,60") && run.Has("label <color=White>Canada</color> @ 300,308.1,400,60"), run.ToString());
				Assert.True(run.Has("keyboard bob") && run.Has("label <color=White>Zed</color> @ 300,140.1,400,60"), run.ToString());
				Assert.True(run.Has("button <color=white>Australia</color> @ 0,0,800,25") && run.Has("button <color=white>Japan</color> @ 0,360,800,25"), run.ToString());
				// Picking Japan fetches its flag from the server.
				Assert.True(run.Has("label <color=White>Japan</color> @ 300,308.1,400,60") && run.Has("log WWW Ok!: " + server.Address + "/CountryFlag/flags/Japan.png"), run.ToString());
				// Escape closes the popup over GameOver without leaving for BgScreen.
				Assert.True(run.IndexOf("texture GameOver/bg", run.IndexOf("label <color=White>Japan")) > 0 && run.IndexOf("scene BgScreen", run.IndexOf("scene GameOver")) < 0, run.ToString());
				string stored = ServerJob.Prefs(prefs);
				Assert.Contains("PlayerName\tZed\n", stored);
				Assert.Contains("Country\tJapan\n", stored);
			}
		}

		[Fact]
		public void SubmitAnswersLeaderTopTenOtherLeaderAndConnectionFailure()
		{
			using (ServerRun server = new ServerRun()) {
				// Alone on the server the player holds the world's best; tapping (400,433) hides
				// the bottom banner and reloads GameOver.
				GameRun leads = GameRun.Start(ServerJob.SubmitAndShow + "tap 400 433; wait 0.1", ServerJob.With(server.Settings(), Player));
				Assert.True(leads.Has(Alert + "Hello \\nBob! you made your country\\n( India ) proud since \\nyou have highest score\\nin the World."), leads.ToString());
				Assert.True(leads.IndexOf("scene GameOver", leads.IndexOf("banner bottom hidden", leads.IndexOf(Alert + "Hello"))) > 0, leads.ToString());

				// One entry of 50 above the player's 5 makes two entries, so the player is in the
				// top ten.
				ServerJob.Seed(server, "alice", "India", 50);
				GameRun topTen = GameRun.Start(ServerJob.SubmitAndShow, ServerJob.With(server.Settings(), Player));
				Assert.True(topTen.Has(Alert + "Hello! \\nBob! You are among\\nthe top 10 scorers in the world :)"), topTen.ToString());

				// Eight more entries of 9 make ten above the player, so the message names the
				// leader and country instead.
				for (int i = 0; i < 8; i++)
					ServerJob.Seed(server, "p" + i, "India", 9);
				GameRun other = GameRun.Start(ServerJob.SubmitAndShow, ServerJob.With(server.Settings(), Player));
				Assert.True(other.Has(Alert + "Hello! \\nBob ,\\nAlice from India\\nhas highest score 50.\\nNow its your turn :)"), other.ToString());

				// A reply without the four fields shows the failure too.
				using (FrontServer front = new FrontServer(server.Address, url => url.Contains("&Name=") ? (200, "7<br/>") : null)) {
					GameRun cut = GameRun.Start(ServerJob.SubmitAndShow, ServerJob.With(front.Settings(), Player));
					Assert.True(cut.Has(Alert + "Unable to establish \\nconnection. Please try again!"), cut.ToString());
				}
			}
			// The port is taken from the system and released again, so the run's server address
			// has nothing listening on it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			GameRun failed = GameRun.Start(ServerJob.SubmitAndShow, ServerJob.With(new Dictionary<string, string> { { "GAME_SERVER", "http://127.0.0.1:" + closed } }, Player));
			Assert.True(failed.Has(Alert + "Unable to establish \\nconnection. Please try again!"), failed.ToString());
		}

		[Fact]
		public void TryAgainNamesTheLeaderWhenTheLeadersCountryIsOther()
		{
			using (ServerRun server = new ServerRun()) {
				// A leader whose country is "other" is named without a country, and nine entries
				// of 9 keep the player out of the top ten.
				ServerJob.Seed(server, "zoe", "other", 99);
				for (int i = 0; i < 9; i++)
					ServerJob.Seed(server, "p" + i, "India", 9);
				GameRun run = GameRun.Start(ServerJob.SubmitAndShow, ServerJob.With(server.Settings(), Player));
				Assert.True(run.Has(Alert + "Zoe has highest score 99.\\n\\nNow its your turn :)"), run.ToString());
			}
		}
	}
}
