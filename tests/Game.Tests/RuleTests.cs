/*
 * Checks game rules that need no full play-through: the per-level lane arrays on GameModel, the
 * private timer formatting on GamePlay, score-list parsing on three screens, and the three-digit
 * padding of the stored best score. Private members are reached by reflection: GetMethod for
 * Convert_Time, and Field for instance fields. The "InProcess" collection keeps xUnit from running
 * these tests in parallel with the other members of that collection, which matters because
 * GameModel's arrays and GamePlay's score are static.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rules the screens rest on: level lanes, the timer text, padded scores, the score list's parsing.</summary>
	[Collection("InProcess")]
	public class RuleTests
	{
		/// <summary>
		/// Looks the field up on the object's runtime type only; a wrong name makes GetField return
		/// null, so GetValue then throws.
		/// </summary>
		static object Field(object aObject, string aName) => aObject.GetType().GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(aObject);

		[Fact]
		public void EveryLevelHasWholeLanesAndAnUnknownLevelKeepsTheLastOnes()
		{
			// A local function, so each call reads whatever arrays the last getLevelCriteria call
			// left in the static fields.
			System.Array[] Lanes() => new System.Array[] { GameModel.mRectPathPlane, GameModel.mVectorStartRunwayPos, GameModel.mVectorMiddleRunwayPos, GameModel.mVectorSignalPos, GameModel.mVectorSignalAngle };
			// Level 4 must give three lanes and every other level two, in all five arrays alike.
			for (int level = 1; level <= 6; level++) {
				GameModel.getLevelCriteria(level);
				Assert.All(Lanes(), lane => Assert.Equal(level == 4 ? 3 : 2, lane.Length));
				// A plane of lane n reads signal colour n; a helicopter reads both helipads.
				Assert.True(GameModel.mSignalColor.Length >= Lanes()[0].Length && GameModel.mRectPathHeliCopter.Length == 2 && GameModel.ParkingPlace.Length > 0, "level " + level);
			}
			// Keeps the level 6 arrays so that level 9, outside 1–6, can be shown to leave the
			// very same array objects in place.
			System.Array[] last = Lanes();
			GameModel.getLevelCriteria(9);
			// ReferenceEqualityComparer compares each array by identity, so an equal but newly
			// built array would fail.
			Assert.Equal(last, Lanes(), ReferenceEqualityComparer.Instance);
		}

		[Fact]
		public void TimerTextIsHoursMinutesSecondsInTwoDigits()
		{
			// Convert_Time is private; a round lasts at most five minutes, so hours are only reachable here.
			MethodInfo convert = typeof(GamePlay).GetMethod("Convert_Time", BindingFlags.Instance | BindingFlags.NonPublic);
			GamePlay game = new GamePlay();
			// 3725 s is 3600 + 120 + 5, which gives one hour, two minutes and five seconds.
			Assert.Equal("01:02:05", convert.Invoke(game, new object[] { 3725 }));
			Assert.Equal("00:00:59", convert.Invoke(game, new object[] { 59 }));
			Assert.Equal("00:05:00", convert.Invoke(game, new object[] { 300 }));
		}

		[Fact]
		public async Task ScoreListParsingTurnsUnderscoresIntoSpacesAndKeepsTenEntries()
		{
			ScoreScene list = new ScoreScene();
			// '#' splits name, country and score, and "<br/>" ends an entry.
			list.GetAllNameScoreAndCountry("a_b#c_d#12<br/>e#f#3<br/>");
			Assert.Equal(new[] { "a b", "e" }, ((string[])Field(list, "mName")).Take(2));
			Assert.Equal(new[] { "c d", "f" }, ((string[])Field(list, "mCountry")).Take(2));
			// The third slot is still null, so slots past the last entry stay unfilled.
			Assert.Equal(new[] { "12", "3", null }, ((string[])Field(list, "mScore")).Take(3));
			ScoreScene full = new ScoreScene();
			// Eleven entries go in; the tenth must land at index 9.
			full.GetAllNameScoreAndCountry(string.Concat(Enumerable.Range(1, 11).Select(i => "n" + i + "#c" + i + "#" + i + "<br/>")));
			Assert.Equal("n10", ((string[])Field(full, "mName"))[9]);
			Assert.Equal("10", ((string[])Field(full, "mScore"))[9]);
			// The round-end screens keep the first entry only.
			foreach (MonoBehaviour screen in new MonoBehaviour[] { new GameOver(), new LevelComplete() }) {
				screen.GetType().GetMethod("GetAllNameScoreAndCountry").Invoke(screen, new object[] { "a_b#c_d#12<br/>e#f#3<br/>" });
				Assert.Equal(new object[] { "a b", "c d", "12" }, new[] { Field(screen, "_GlobalName"), Field(screen, "_GlobalCountry"), Field(screen, "_GlobalScore") });
				// A reply cut before "<br/>", or with a further '#' or a lone '<', is read without a throw or a hang.
				foreach (string reply in new[] { "e#f#3", "e#f#4#0<br/>", "e#f#4<0<br/>" }) {
					// Each reply is parsed on a pool thread and must finish within 2000 ms, or
					// WhenAny returns the delay and Assert.Same fails; await parse then rethrows
					// any exception the parse raised.
					Task parse = Task.Run(() => screen.GetType().GetMethod("GetAllNameScoreAndCountry").Invoke(screen, new object[] { reply }));
					Assert.Same(parse, await Task.WhenAny(parse, Task.Delay(2000)));
					await parse;
				}
				// After the last reply, "e#f#4<0<br/>", the score must read "40": the lone '<' is
				// dropped and the digits on both sides are joined.
				Assert.Equal(new object[] { "e", "f", "40" }, new[] { Field(screen, "_GlobalName"), Field(screen, "_GlobalCountry"), Field(screen, "_GlobalScore") });
			}
		}

		[Fact]
		public void BestScoresArePaddedToThreeDigitsOnGameOverAndLevelComplete()
		{
			// Each pair is a stored best and its expected text: 7 becomes "007", 42 becomes "042"
			// and 100 stays "100".
			foreach (string[] best in new[] { new[] { "7", "007" }, new[] { "42", "042" }, new[] { "100", "100" } }) {
				GameRun over = GameRun.Start(ScreenTests.Crash + "screen", ScreenTests.Prefs("LocalHighScore\t" + best[0] + "\n"));
				Assert.True(over.Has("label <color=white>    Best : " + best[1] + "</color>"), over.ToString());
				// The prefs file is written again so the timer run starts from the same stored
				// best as the crash run.
				Dictionary<string, string> settings = ScreenTests.Prefs("LocalHighScore\t" + best[0] + "\n");
				settings["GAME_SEED"] = "3";
				GameRun complete = GameRun.Start(ScreenTests.TimerOneMinute, settings);
				Assert.True(complete.Has("label <color=white>Best      : " + best[1] + "</color>"), complete.ToString());
			}
		}
	}
}
