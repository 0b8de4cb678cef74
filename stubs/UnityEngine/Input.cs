// Stand-in for the Unity engine, which is not on this machine: touch and key input set by the host
// for each frame (touches in Unity's bottom-left screen space), and the on-screen keyboard.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public enum KeyCode
	{
		Escape
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		internal static Touch[] mTouches = new Touch[0];
		internal static KeyCode? mKeyDown;

		public static int touchCount
		{
			get { return mTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])mTouches.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return mTouches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return mKeyDown == key;
		}
	}

	public sealed class TouchScreenKeyboard
	{
		static TouchScreenKeyboard mOpen;

		public string text;
		public bool active;

		public static bool visible
		{
			get { return mOpen != null; }
		}

		public static Rect area
		{
			get { return mOpen == null ? new Rect(0, 0, 0, 0) : new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2); }
		}

		public static TouchScreenKeyboard Open(string text)
		{
			mOpen = new TouchScreenKeyboard();
			mOpen.text = text ?? string.Empty;
			mOpen.active = true;
			Engine.Print("keyboard " + mOpen.text);
			return mOpen;
		}

		/// <summary>The host types into the open keyboard, which then closes.</summary>
		public static void Type(string text)
		{
			if (mOpen == null)
			{
				Engine.Print("error no keyboard open");
				return;
			}
			mOpen.text = text;
			mOpen.active = false;
			mOpen = null;
		}
	}
}
