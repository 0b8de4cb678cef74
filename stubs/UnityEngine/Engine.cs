// Stand-in for the Unity engine, which is not on this machine: the host side of the frame loop.
// A frame: a pending scene load is applied, this frame's input is set, Start runs for components not
// yet started, then Update, coroutines, OnGUI and WaitForEndOfFrame coroutines; time
// advances 1/30 s. An exception from a script is printed and the loop goes on, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		public static TextWriter Output = Console.Out;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> mObjects = new List<GameObject>();
		internal static readonly List<Coroutine> mCoroutines = new List<Coroutine>();
		internal static string mPendingScene;
		internal static readonly List<string> mDraws = new List<string>();
		static List<string> mLastDraws = new List<string>();

		static Touch[] mNextTouches = new Touch[0];
		static KeyCode? mNextKey;

		public static void Print(string line)
		{
			Output.WriteLine(line);
		}

		internal static void Error(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Print("error " + e.GetType().Name + ": " + e.Message.Replace("\n", " "));
		}

		/// <summary>The touches and key of the next frame.</summary>
		public static void SetInput(Touch[] aTouches, KeyCode? aKey)
		{
			mNextTouches = aTouches;
			mNextKey = aKey;
		}

		public static void Frame()
		{
			if (mPendingScene != null)
				ApplySceneLoad();
			Input.mTouches = mNextTouches;
			Input.mKeyDown = mNextKey;
			mNextTouches = new Touch[0];
			mNextKey = null;

			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.mStarted)
				{
					b.mStarted = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "Update");
			ResumeCoroutines(false);

			mDraws.Clear();
			GUI.ResetFrame();
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "OnGUI");
			mLastDraws = new List<string>(mDraws);
			ResumeCoroutines(true);

			Time.time += FrameTime;
			Time.fixedTime += FrameTime;
		}

		public static void PrintScreen()
		{
			foreach (string line in mLastDraws)
				Print(line);
		}

		internal static string Number(float aValue)
		{
			return Math.Round(aValue, 1).ToString("0.#", CultureInfo.InvariantCulture);
		}

		static void ApplySceneLoad()
		{
			string name = mPendingScene;
			mPendingScene = null;
			foreach (GameObject go in mObjects.ToArray())
			{
				if (!go.mKeep)
					GameObject.Destroy(go);
			}
			Scenes[name]();
			Print("scene " + name);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in mObjects)
			{
				foreach (Component c in go.mComponents)
				{
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		static void Call(MonoBehaviour aBehaviour, string aMethod)
		{
			if (aBehaviour.gameObject == null || aBehaviour.gameObject.mDestroyed)
				return;
			MethodInfo method = aBehaviour.GetType().GetMethod(aMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null)
				return;
			try
			{
				// A Start declared to return IEnumerator is only called here, which creates the
				// iterator without running its body. Unity instead runs such a Start as a
				// coroutine.
				method.Invoke(aBehaviour, null);
			}
			catch (Exception e)
			{
				Error(e);
			}
		}

		static void ResumeCoroutines(bool aEndOfFrame)
		{
			foreach (Coroutine c in mCoroutines.ToArray())
			{
				if (!mCoroutines.Contains(c) || c.mEndOfFrame != aEndOfFrame || c.mResumeTime > Time.time + 0.0001f)
					continue;
				c.Step();
			}
		}
	}

	/// <summary>A running coroutine: its enumerator and when it next resumes.</summary>
	public sealed class Coroutine
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal string mMethodName;
		internal float mResumeTime;
		internal bool mEndOfFrame;

		internal void Step()
		{
			mEndOfFrame = false;
			bool more;
			try
			{
				more = mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Engine.Error(e);
				more = false;
			}
			if (!more)
			{
				Engine.mCoroutines.Remove(this);
				return;
			}
			object current = mRoutine.Current;
			if (current is WaitForSeconds)
				mResumeTime = Time.time + ((WaitForSeconds)current).mSeconds;
			else
				mResumeTime = Time.time + Engine.FrameTime;
			mEndOfFrame = current is WaitForEndOfFrame;
			if (mEndOfFrame)
				mResumeTime = Time.time;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds)
		{
			mSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
