// Stand-in for the Unity engine and its renderer, which are not on this machine: the immediate-mode
// GUI records each frame's draws (texture name and rect, label text and rect, rotation) for the
// host's `screen` command, and GUI.Button answers a touch that began and ends inside its rect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Font : Object
	{
	}

	public sealed class GUISkin : Object
	{
	}

	public sealed class GUIContent
	{
		internal string mText;

		public GUIContent(string text)
		{
			mText = text;
		}
	}

	public sealed class GUIStyle
	{
		public int fontSize;
		public Font font;

		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 12;
			// Size is estimated from the character count rather than measured from the font: width
			// is 0.6 and height 1.2 times the font size, with 12 used when none is set. For
			// example, "abc" at fontSize 10 gives 18 by 12. Unity measures the glyphs of the
			// style's font.
			return new Vector2((content.mText ?? string.Empty).Length * size * 0.6f, size * 1.2f);
		}
	}

	public static class GUI
	{
		public static Color color;
		public static int depth;
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		static readonly Stack<Vector2> mScrollOffsets = new Stack<Vector2>();
		static Vector2 mOffset;
		static string mHotButton;

		internal static void ResetFrame()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
			mScrollOffsets.Clear();
			mOffset = Vector2.zero;
		}

		static Rect Place(Rect position)
		{
			return new Rect(position.x + mOffset.x, position.y + mOffset.y, position.width, position.height);
		}

		static void Record(string line)
		{
			float angle = matrix.Angle;
			if (Math.Abs(angle) > 0.05f)
				line += " rotate " + Engine.Number(angle);
			Engine.mDraws.Add(line);
		}

		static string OneLine(string text)
		{
			return (text ?? string.Empty).Replace("\n", "\\n");
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null)
				return;
			Record("texture " + image.Describe() + " " + Place(position));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label " + OneLine(text) + " @ " + Place(position));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect placed = Place(position);
			string button = OneLine(text) + " @ " + placed;
			Record("button " + button);
			if (Input.touchCount == 0)
				return false;
			Touch touch = Input.GetTouch(0);
			bool inside = placed.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y));
			if (touch.phase == TouchPhase.Began && inside)
				mHotButton = button;
			return touch.phase == TouchPhase.Ended && inside && mHotButton == button;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			mScrollOffsets.Push(mOffset);
			mOffset = new Vector2(mOffset.x + position.x - scrollPosition.x, mOffset.y + position.y - scrollPosition.y);
			// The scroll position comes back unchanged and nothing is clipped. Unity's scroll view
			// scrolls by input and clips its content.
			return scrollPosition;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		public static void EndScrollView()
		{
			mOffset = mScrollOffsets.Count > 0 ? mScrollOffsets.Pop() : Vector2.zero;
		}
	}

	public static class GUIUtility
	{
		/// <summary>GUI.matrix = T(pivot) * R(angle) * T(-pivot) * GUI.matrix.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double rad = angle * Math.PI / 180;
			float cos = (float)Math.Cos(rad), sin = (float)Math.Sin(rad);
			Matrix4x4 m = GUI.matrix;
			Matrix4x4 r = new Matrix4x4();
			r.mA = cos * m.mA - sin * m.mB;
			r.mB = sin * m.mA + cos * m.mB;
			r.mC = cos * m.mC - sin * m.mD;
			r.mD = sin * m.mC + cos * m.mD;
			float x = m.mX - pivotPoint.x, y = m.mY - pivotPoint.y;
			r.mX = cos * x - sin * y + pivotPoint.x;
			r.mY = sin * x + cos * y + pivotPoint.y;
			GUI.matrix = r;
		}
	}
}
