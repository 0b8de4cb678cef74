/*
 * Runs the game program and its server as child processes for tests, and can put a listening proxy
 * between them. GameRun.Start launches Program's assembly under dotnet with settings passed as
 * environment variables, sends the whole input at once, reads all output until the process exits,
 * and keeps the non-empty lines for prefix searches. ServerRun launches Server.dll on a free
 * loopback port and returns only after reading one line of its output. FrontServer listens on
 * another free port, records every request URL, and either answers from a callback or forwards the
 * request to a target address. The Settings methods of both servers give the GAME_SERVER value
 * that points a GameRun at them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Game.Tests
{
	/// <summary>
	/// Runs the program as README's start command does: Program's entry in a process of its own, input
	/// commands on standard input, event lines read back. Settings are its environment.
	/// </summary>
	public sealed class GameRun
	{
		public readonly List<string> Lines;

		public GameRun(List<string> aLines)
		{
			Lines = aLines;
		}

		public static GameRun Start(string aInput, Dictionary<string, string> aSettings = null)
		{
			string dll = typeof(Program).Assembly.Location;
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\"");
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.UseShellExecute = false;
			// Removing any inherited GAME_SERVER means a run has no network unless aSettings
			// supplies one, whatever the test machine's own environment holds.
			info.Environment.Remove("GAME_SERVER");
			// Each run gets a fresh prefs path, so PlayerPrefs do not carry over between runs.
			// SharedPrefs passed as aSettings replaces this path, because the settings are applied
			// afterwards.
			info.Environment["GAME_PREFS"] = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
			if (aSettings != null) {
				foreach (KeyValuePair<string, string> setting in aSettings)
					info.Environment[setting.Key] = setting.Value;
			}
			using (Process process = Process.Start(info)) {
				// "; " separates commands, so "a; b" is sent as two lines, "a" and "b". Closing
				// input afterwards signals end of input to the program so that it can finish.
				process.StandardInput.Write(aInput.Replace("; ", "\n"));
				process.StandardInput.Close();
				// Output is read to the end before WaitForExit, so a full output pipe cannot leave
				// both processes waiting on each other.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				// Carriage returns are trimmed for CRLF output and blank lines are dropped, so
				// Lines holds only event lines.
				return new GameRun(output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList());
			}
		}

		/// <summary>A prefs file that two runs share, as a device keeps its PlayerPrefs.</summary>
		public static Dictionary<string, string> SharedPrefs()
		{
			return new Dictionary<string, string> { { "GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs") } };
		}

		public int IndexOf(string aPrefix, int aFrom = 0)
		{
			// Starting at aFrom lets a test look for a line that comes after one it already found.
			// The result is -1 when no line has the prefix.
			for (int i = aFrom; i < Lines.Count; i++) {
				if (Lines[i].StartsWith(aPrefix))
					return i;
			}
			return -1;
		}

		public bool Has(string aPrefix)
		{
			return IndexOf(aPrefix) >= 0;
		}

		public int Count(string aPrefix)
		{
			return Lines.Count(l => l.StartsWith(aPrefix));
		}

		public override string ToString()
		{
			return string.Join("\n", Lines);
		}
	}

	/// <summary>The game's web servers' stand-in (stubs/Server) on a free port of this machine.</summary>
	public sealed class ServerRun : IDisposable
	{
		private readonly Process mProcess;
		public readonly string Address;

		public ServerRun(string aAdsStatus = "1")
		{
			// Binding to port 0 makes the system pick a free port, which is read back and then
			// released for the server to use.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string dll = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Server.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " " + aAdsStatus);
			info.RedirectStandardOutput = true;
			info.UseShellExecute = false;
			mProcess = Process.Start(info);
			// This blocks until the server writes its first line or closes its output, so Address
			// is handed out only after that.
			mProcess.StandardOutput.ReadLine();
			Address = "http://127.0.0.1:" + port;
		}

		public Dictionary<string, string> Settings(string aInstalled = "")
		{
			return new Dictionary<string, string> { { "GAME_SERVER", Address }, { "GAME_INSTALLED", aInstalled } };
		}

		public void Dispose()
		{
			// Kill is followed by WaitForExit, so the process has ended before its handle is
			// disposed.
			mProcess.Kill();
			mProcess.WaitForExit();
			mProcess.Dispose();
		}
	}

	/// <summary>
	/// A server on this machine in front of another: it keeps each request's path and query, answers
	/// those that aAnswer gives a status and body for, and passes the others on to aTarget.
	/// </summary>
	public sealed class FrontServer : IDisposable
	{
		private readonly HttpListener mListener = new HttpListener();
		private readonly HttpClient mClient = new HttpClient();
		public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
		public readonly string Address;

		public FrontServer(string aTarget, Func<string, (int, string)?> aAnswer = null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			// HttpListener prefixes must end with a slash, so this one matches every path on the
			// port.
			mListener.Prefixes.Add(Address + "/");
			mListener.Start();
			// A single background thread serves one request at a time, and it does not keep the
			// test process alive.
			new Thread(() => {
				while (mListener.IsListening) {
					HttpListenerContext context;
					try {
						context = mListener.GetContext();
					} catch (HttpListenerException) {
						// When Dispose closes the listener, GetContext fails and the thread ends
						// here.
						return;
					}
					string url = context.Request.RawUrl;
					Requests.Enqueue(url);
					(int, string)? answer = aAnswer == null ? null : aAnswer(url);
					byte[] body;
					// With no callback, or a null answer from it, the target's status and body are
					// copied back to the caller. Response headers are not copied.
					if (answer == null) {
						using (HttpResponseMessage response = mClient.GetAsync(aTarget + url).Result) {
							context.Response.StatusCode = (int)response.StatusCode;
							body = response.Content.ReadAsByteArrayAsync().Result;
						}
					} else {
						context.Response.StatusCode = answer.Value.Item1;
						body = System.Text.Encoding.UTF8.GetBytes(answer.Value.Item2);
					}
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		public Dictionary<string, string> Settings()
		{
			return new Dictionary<string, string> { { "GAME_SERVER", Address } };
		}

		public void Dispose()
		{
			mListener.Close();
			mClient.Dispose();
		}
	}
}
