/*
 * Checks the start of the game: the splash timing, when a touch counts as a button press, how
 * addresses open and how the ad server's status changes the start. It also calls static members
 * directly where no input command reaches them. Several tests set statics such as Engine.Output,
 * GameModel fields or an environment variable. The xUnit collection keeps them from running in
 * parallel with other tests in that collection.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Splash, the ads' start rule and the parts that no input command reaches.</summary>
	[Collection("InProcess")]
	public class StartTests
	{
		[Fact]
		public void SplashShowsThenLoadsMainMenuAfterThreeSeconds()
		{
			// At 2.9 seconds the splash is still drawn; by 3.1 the MainMenu scene has loaded with
			// the ad popup's yes button.
			GameRun run = GameRun.Start("wait 2.9; screen; wait 0.2; screen");
			Assert.True(run.IndexOf("texture Splash/SPLASH 0,0,800,480") > 0, run.ToString());
			Assert.True(run.IndexOf("scene MainMenu") > run.IndexOf("texture Splash/SPLASH"), run.ToString());
			Assert.True(run.Has("texture AdsPopupModule/buttonyes_229x398 229,398,160,60"), run.ToString());
		}

		[Fact]
		public void AButtonIsPressedOnceByATouchThatBeganAndEndedOnIt()
		{
			// The drag starts at one point and ends at another, so it must press nothing; only the
			// later tap counts, giving exactly one BgScreen load and no GamePlay.
			GameRun run = GameRun.Start("wait 3.1; tap 300 425; wait 0.2; drag 300 140 600 140; wait 0.1; tap 600 140; wait 0.1");
			Assert.Equal(1, run.Count("scene BgScreen"));
			Assert.False(run.Has("scene GamePlay"), run.ToString());
		}

		[Fact]
		public void AnHttpAddressOpensAsItIs()
		{
			Assert.True(GameRun.Start("wait 3.1; tap 400 150").Has("url http://www.stories.example"));
		}

		[Fact]
		public void StartSkipFullAddLoadsAtOnceWithNoAdLoadedAndInFullVersion()
		{
			// With no status and with status 3, MainMenu must still be loaded at 3.1 seconds.
			using (ServerRun server = new ServerRun()) {
				Assert.True(GameRun.Start("wait 3.1", server.Settings()).Has("scene MainMenu"));
			}
			using (ServerRun server = new ServerRun("3")) {
				Assert.True(GameRun.Start("wait 3.1", server.Settings()).Has("scene MainMenu"));
			}
		}

		[Fact]
		public void AdStatusFourSkipsTheFullScreenAdAtTheStartWithoutTheFullVersion()
		{
			using (ServerRun server = new ServerRun("4")) {
				// Program.Run takes the server address from GAME_SERVER; the finally block clears
				// it so later tests start without it.
				Environment.SetEnvironmentVariable("GAME_SERVER", server.Address);
				try {
					Program.Run(new StringReader("wait 1"), new StringWriter());
				} finally {
					Environment.SetEnvironmentVariable("GAME_SERVER", null);
				}
			}
			// Status 4 must set mBeginningTiming to 1 while leaving the full version off.
			Assert.Equal(1, InitializeAddHandler.mBeginningTiming);
			Assert.False(InitializeAddHandler.mIsApplicationFullVersion);
		}

		[Fact]
		public void ShowRateUsDialogCallsItsListenersAndNoneWhenNone()
		{
			// With no listeners attached the call must not throw.
			ELNONOR_RateUS_Handler.showRateUsDialog();
			int calls = 0;
			ELNONOR_RateUS_Handler.RateMyApp listener = () => calls++;
			ELNONOR_RateUS_Handler._myEvent += listener;
			ELNONOR_RateUS_Handler.showRateUsDialog();
			// The listener is removed so the static event does not keep it for later tests.
			ELNONOR_RateUS_Handler._myEvent -= listener;
			Assert.Equal(1, calls);
		}

		[Fact]
		public void ChangeSoundPicksTheTrackAndPlaysOnlyWithSoundOn()
		{
			StringWriter output = new StringWriter();
			// Captures engine output so the "play" lines can be checked at the end.
			Engine.Output = output;
			GameObject music = new GameObject("Music", "Untagged");
			AudioPlayer1 player = music.AddComponent<AudioPlayer1>();
			music.AddComponent<AudioSource>();
			// The clips are private fields, so they are set by reflection.
			typeof(AudioPlayer1).GetField("_Sound1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(player, new AudioClip("track1", 60));
			typeof(AudioPlayer1).GetField("_Sound2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(player, new AudioClip("track2", 60));
			// One frame starts the component, which must leave mEnableSound at 1.
			Engine.Frame();
			Assert.Equal(1, GameModel.mEnableSound);

			GameModel._isSoundEnabled = true;
			player.ChangeSound(2);
			Assert.Equal(2, GameModel.mEnableSound);
			// A track number with no clip, such as 7, falls back to track 1.
			player.ChangeSound(7);
			Assert.Equal(1, GameModel.mEnableSound);
			GameModel._isSoundEnabled = false;
			// With sound off the track is still chosen but not played, so only two play lines
			// appear.
			player.ChangeSound(2);
			Assert.Equal(new[] { "play track2", "play track1" }, output.ToString().Split('\n').Where(l => l.StartsWith("play track")));
		}
	}
}
