// Stand-in for the Unity engine, which is not on this machine: textures keep their size and pixels
// (SetPixel/GetPixel wrap coordinates, Unity's default repeat mode), Resources.Load decodes the PNG
// under the Resources folder with StbImageSharp, and a loaded texture's name is its path.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int mWidth;
		internal int mHeight;
		static int mCount;
		readonly int mId = ++mCount;

		public int width
		{
			get { return mWidth; }
		}

		public int height
		{
			get { return mHeight; }
		}

		/// <summary>A loaded texture by its name; a made one by its id and size.</summary>
		internal string Describe()
		{
			return name.Length > 0 ? name : "new#" + mId + "(" + mWidth + "x" + mHeight + ")";
		}
	}

	public sealed class Texture2D : Texture
	{
		Color[] mPixels;

		public Texture2D(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			mPixels = new Color[width * height];
		}

		int Index(int x, int y)
		{
			x %= mWidth;
			y %= mHeight;
			if (x < 0)
				x += mWidth;
			if (y < 0)
				y += mHeight;
			return y * mWidth + x;
		}

		public void SetPixel(int x, int y, Color color)
		{
			mPixels[Index(x, y)] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return mPixels[Index(x, y)];
		}

		public void Apply()
		{
		}

		/// <summary>Replaces size and pixels with the decoded image (rows bottom-up, as Unity's).</summary>
		internal bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			mWidth = image.Width;
			mHeight = image.Height;
			mPixels = new Color[mWidth * mHeight];
			for (int y = 0; y < mHeight; y++)
			{
				for (int x = 0; x < mWidth; x++)
				{
					int i = ((mHeight - 1 - y) * mWidth + x) * 4;
					mPixels[y * mWidth + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			return true;
		}
	}

	public sealed class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Texture2D> mLoaded = new Dictionary<string, Texture2D>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Texture2D));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>Textures only: any other type, or a missing file, gives null as in Unity.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(Texture2D))
				return null;
			Texture2D texture;
			if (mLoaded.TryGetValue(path, out texture))
				return texture;
			string file = Path.Combine(Engine.ResourcesPath, path + ".png");
			if (!File.Exists(file))
				return null;
			texture = new Texture2D(1, 1);
			texture.LoadImage(File.ReadAllBytes(file));
			texture.name = path;
			mLoaded[path] = texture;
			return texture;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
