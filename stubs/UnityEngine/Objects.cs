// Stand-in for the Unity engine, which is not on this machine: objects, components, behaviours,
// scene loading, audio, camera and particles, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public class Object
	{
		public string name = string.Empty;

		/// <summary>Releases a texture the scripts made; its pixels are managed memory here.</summary>
		public static void Destroy(Object obj)
		{
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.mKeep = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag;
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mKeep;
		internal bool mDestroyed;

		public GameObject(string name, string tag)
		{
			this.name = name;
			this.tag = tag;
			Engine.mObjects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs, neither here nor in the frame loop, whereas Unity calls it at once.
			// The component's first call is Start, in the next start pass of Engine.Frame.
			T component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in mComponents)
			{
				if (c is T)
					return (T)c;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.mObjects)
			{
				if (go.tag == tag)
					return go;
			}
			return null;
		}

		internal static void Destroy(GameObject go)
		{
			go.mDestroyed = true;
			Engine.mObjects.Remove(go);
			Engine.mCoroutines.RemoveAll(c => c.mOwner != null && c.mOwner.gameObject == go);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		/// <summary>
		/// Each component gets its own Transform, whereas in Unity all components of one GameObject
		/// share a single Transform.
		/// </summary>
		public Transform transform = new Transform();

		public T GetComponent<T>() where T : Component
		{
			return gameObject == null ? null : gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			// Only the GameObject's own components are searched. There is no hierarchy here, so no
			// children are visited.
			foreach (Component c in gameObject.mComponents)
			{
				if (c is T)
					list.Add((T)c);
			}
			return list.ToArray();
		}
	}

	public sealed class Transform
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Run(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Run((IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.mCoroutines.RemoveAll(c => c.mRoutine == routine);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.mCoroutines.RemoveAll(c => c.mOwner == this && c.mMethodName == methodName);
		}

		Coroutine Run(IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.mRoutine = routine;
			coroutine.mOwner = this;
			coroutine.mMethodName = methodName;
			Engine.mCoroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	public sealed class Camera : Component
	{
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Returns its argument unchanged, where Unity projects the point through the camera.
			return position;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
	}

	public sealed class AudioClip : Object
	{
		internal float mLength;

		public AudioClip(string name, float length)
		{
			this.name = name;
			mLength = length;
		}
	}

	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		float mStartTime = -1;

		public bool isPlaying
		{
			get { return mStartTime >= 0 && clip != null && (loop || Time.time - mStartTime < clip.mLength); }
		}

		public void Play()
		{
			mStartTime = Time.time;
			Engine.Print("play " + (clip == null ? "none" : clip.name));
		}

		public void Stop()
		{
			mStartTime = -1;
			Engine.Print("stop " + (clip == null ? "none" : clip.name));
		}
	}

	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static NetworkReachability internetReachability
		{
			get { return WWW.ServerAddress == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static void LoadLevel(string name)
		{
			if (!Engine.Scenes.ContainsKey(name))
			{
				Engine.Print("error unknown scene " + name);
				return;
			}
			Engine.mPendingScene = name;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("url " + url);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Debug
	{
		/// <summary>One line: control characters (a binary body logged as text) show as '?'.</summary>
		public static void Log(object message)
		{
			char[] text = ("" + message).ToCharArray();
			for (int i = 0; i < text.Length; i++)
			{
				if (char.IsControl(text[i]))
					text[i] = '?';
			}
			Engine.Print("log " + new string(text));
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 800; }
		}

		public static int height
		{
			get { return 480; }
		}
	}

	public static class Time
	{
		public static float time;
		public static float fixedTime;

		public static float deltaTime
		{
			// Always 1/30 s here, where Unity gives the measured frame time.
			get { return Engine.FrameTime; }
		}
	}
}
