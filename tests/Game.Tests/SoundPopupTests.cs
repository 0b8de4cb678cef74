/*
 * Drives the game through GameRun scripts that wait out the splash, answer the sound popup with
 * yes, no or escape, and then check the recorded output lines for the menu banner, the menu music,
 * the rate-us dialog and the share intent. Tests that pass one SharedPrefs dictionary to several
 * GameRun.Start calls carry stored choices from run to run, so the order of those runs inside a
 * test matters.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	/// <summary>The sound popup, the rate-us dialog on its way to the menu, and the menu's share.</summary>
	public class SoundPopupTests
	{
		/// <summary>
		/// Waits 3.1 seconds, just past the three-second splash, so the sound popup is on screen.
		/// </summary>
		const string ToPopup = "wait 3.1; ";
		/// <summary>
		/// Each answer waits 0.2 seconds so the tap takes effect before the next command.
		/// </summary>
		const string Yes = "tap 300 425; wait 0.2; ";
		const string No = "tap 480 425; wait 0.2; ";

		[Fact]
		public void YesTurnsSoundOnShowsTheMenuAndPlaysMusic()
		{
			GameRun run = GameRun.Start(ToPopup + Yes + "screen");
			Assert.True(run.Has("banner top shown"), run.ToString());
			Assert.True(run.Has("play menu"), run.ToString());
			Assert.True(run.Has("texture Menu/bg 0,0,800,480"), run.ToString());
		}

		[Fact]
		public void NoAndEscapeLeaveSoundOffWithoutMusic()
		{
			GameRun no = GameRun.Start(ToPopup + No + "screen");
			Assert.True(no.Has("banner top shown") && no.Has("texture Menu/bg"), no.ToString());
			Assert.False(no.Has("play menu"), no.ToString());

			// Escape must behave like No: the menu and banner appear, but no music.
			GameRun escape = GameRun.Start(ToPopup + "key escape; wait 0.2; screen");
			Assert.True(escape.Has("texture Menu/bg") && escape.Has("banner top shown"), escape.ToString());
			Assert.False(escape.Has("play menu"), escape.ToString());
		}

		[Fact]
		public void RateUsDialogOpensOnTheSecondChoiceUntilRated()
		{
			// One prefs dictionary shared by the three runs, so the first run's choice counts
			// toward the second.
			Dictionary<string, string> prefs = GameRun.SharedPrefs();
			GameRun first = GameRun.Start(ToPopup + Yes, prefs);
			Assert.False(first.Has("texture rateus/base"), first.ToString());

			// Tap 334 188 is the centre of the second smiley, drawn at 304,158 and 60 wide: 304 +
			// 30 = 334, 158 + 30 = 188.
			GameRun second = GameRun.Start(ToPopup + Yes + "screen; tap 334 188; wait 0.2", prefs);
			Assert.True(second.Has("texture rateus/smilely2 304,158,60,60"), second.ToString());
			Assert.True(second.Has("url mailto:support@studio.example?subject=Feedback%20for%20Example%20Game"), second.ToString());
			Assert.True(second.Has("play menu"), second.ToString());

			// After the second run rated, the dialog must not open again.
			GameRun third = GameRun.Start(ToPopup + Yes + "screen; " + Yes + "screen", prefs);
			Assert.False(third.Has("texture rateus/base"), third.ToString());
		}

		[Fact]
		public void RateUsSmileyFiveOpensTheStorePageAndExitClosesWithoutRating()
		{
			Dictionary<string, string> prefs = GameRun.SharedPrefs();
			GameRun.Start(ToPopup + No, prefs);
			// Second choice opens the dialog; tap 620 32 exits it, so the menu shows and no
			// address is opened.
			GameRun exit = GameRun.Start(ToPopup + No + "tap 620 32; wait 0.2; screen", prefs);
			Assert.True(exit.Has("texture Menu/bg") && !exit.Has("url"), exit.ToString());

			// Exit did not count as rating, so after another No run the dialog opens again and tap
			// 532 188 picks the fifth smiley.
			GameRun.Start(ToPopup + No, prefs);
			GameRun five = GameRun.Start(ToPopup + No + "tap 532 188; wait 0.2", prefs);
			Assert.True(five.Has("url market://details?id=com.example.game"), five.ToString());
		}

		[Fact]
		public void ShareOnTheMenuSendsTheTextIntent()
		{
			// After Yes, tap 748 440 hits the menu's share button.
			GameRun run = GameRun.Start(ToPopup + Yes + "tap 748 440; wait 0.1");
			Assert.True(run.Has("share android.intent.action.SEND text/plain android.intent.extra.TITLE=Share Via | android.intent.extra.SUBJECT=Game for You | android.intent.extra.TEXT=Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=com.gamestudio.airtrafficrush2"), run.ToString());
		}
	}
}
