// Stand-in for the Unity engine, which is not on this machine: WWW as an HTTP GET through HttpClient,
// done before the coroutine resumes, and PlayerPrefs kept in a file.
// Settings: GAME_SERVER (an address on this machine, e.g. http://127.0.0.1:8080) receives every
// request, keeping path and query; without it the device has no network. GAME_PREFS names the
// PlayerPrefs file; without it they last for the run only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		public static string ServerAddress
		{
			get { return Environment.GetEnvironmentVariable("GAME_SERVER"); }
		}
		static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		byte[] mBytes = new byte[0];
		public string error;

		public WWW(string url)
		{
			try
			{
				if (ServerAddress == null)
					throw new HttpRequestException("no network");
				Uri uri = new Uri(url);
				Uri target = new Uri(new Uri(ServerAddress), uri.PathAndQuery);
				using (HttpResponseMessage response = mClient.GetAsync(target).Result)
				{
					mBytes = response.Content.ReadAsByteArrayAsync().Result;
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = (e is AggregateException && e.InnerException != null ? e.InnerException : e).Message;
			}
		}

		public bool isDone
		{
			get { return true; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(mBytes); }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(1, 1);
				return texture.LoadImage(mBytes) ? texture : null;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.LoadImage(mBytes);
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public void Dispose()
		{
		}
	}

	public static class PlayerPrefs
	{
		static readonly string mFile = Environment.GetEnvironmentVariable("GAME_PREFS");
		static Dictionary<string, string> mValues;

		static Dictionary<string, string> Values
		{
			get
			{
				if (mValues == null)
				{
					mValues = new Dictionary<string, string>();
					if (mFile != null && File.Exists(mFile))
					{
						foreach (string line in File.ReadAllLines(mFile))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								mValues[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return mValues;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			if (mFile == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(mFile, lines);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			int result;
			return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString());
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value.Replace("\n", " "));
		}
	}
}
