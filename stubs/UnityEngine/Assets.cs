// Stand-in for the Unity engine, which is not rebuilt here: its assets (the Resources folder, text
// and textures) and the renderer, material, audio source and animation components. Nothing renders:
// the screen reads as a blank frame. SkiaSharp decodes and encodes the images.
using System;
using System.IO;
using SkiaSharp;

namespace UnityEngine
{
	/// <summary>
	/// Reads the Resources folder beside the built scripts: name.txt as a TextAsset, name.png as a
	/// Texture2D; null when missing.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(File.Exists(file + ".txt"))
			{
				return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			}
			if(File.Exists(file + ".png"))
			{
				return Texture2D.Decode(path, File.ReadAllBytes(file + ".png"));
			}
			return null;
		}
		
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
		
		public static void UnloadUnusedAssets()
		{
		}
	}
	
	public class TextAsset : Object
	{
		public string text;
		
		public override string ToString()
		{
			return text;
		}
	}
	
	public class Texture : Object
	{
		public int width, height;
	}
	
	public enum TextureFormat { RGB24 }
	
	/// <summary>
	/// Pixels run row by row from the bottom, as in Unity. Apply(true) builds mip level 1, the half
	/// size, by averaging 2x2 blocks.
	/// </summary>
	public class Texture2D : Texture
	{
		public Color[] pixels;
		
		Color[] mipLevel1;
		
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		
		/// <summary>
		/// Reads the screen, which has no renderer: a blank (black) frame.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for(int y = 0; y < Math.Min(source.height, height - destY); y++)
			{
				for(int x = 0; x < Math.Min(source.width, width - destX); x++)
				{
					pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
				}
			}
		}
		
		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}
		
		public Color[] GetPixels()
		{
			return GetPixels(0);
		}
		
		public Color[] GetPixels(int miplevel)
		{
			return (Color[])(miplevel == 0 ? pixels : mipLevel1).Clone();
		}
		
		public void Apply(bool updateMipmaps = true)
		{
			if(!updateMipmaps)
			{
				return;
			}
			int w = Math.Max(1, width / 2), h = Math.Max(1, height / 2);
			mipLevel1 = new Color[w * h];
			for(int y = 0; y < h; y++)
			{
				for(int x = 0; x < w; x++)
				{
					Color sum = new Color();
					for(int i = 0; i < 4; i++)
					{
						Color p = pixels[Math.Min(2 * y + i / 2, height - 1) * width + Math.Min(2 * x + i % 2, width - 1)];
						sum = new Color(sum.r + p.r / 4, sum.g + p.g / 4, sum.b + p.b / 4, sum.a + p.a / 4);
					}
					mipLevel1[y * w + x] = sum;
				}
			}
		}
		
		public byte[] EncodeToPNG()
		{
			return Encode(SKEncodedImageFormat.Png, 100);
		}
		
		internal byte[] Encode(SKEncodedImageFormat format, int quality)
		{
			SKColor[] colors = new SKColor[width * height];
			for(int i = 0; i < colors.Length; i++)
			{
				Color c = pixels[(height - 1 - i / width) * width + i % width];
				colors[i] = new SKColor(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
			}
			using(SKBitmap bitmap = new SKBitmap(width, height) { Pixels = colors })
			{
				using(SKData data = bitmap.Encode(format, quality))
				{
					return data.ToArray();
				}
			}
		}
		
		internal static Texture2D Decode(string name, byte[] png)
		{
			using(SKBitmap bitmap = SKBitmap.Decode(png))
			{
				Texture2D texture = new Texture2D(bitmap.Width, bitmap.Height, TextureFormat.RGB24, false) { name = name };
				SKColor[] colors = bitmap.Pixels;
				for(int i = 0; i < colors.Length; i++)
				{
					SKColor c = colors[(bitmap.Height - 1 - i / bitmap.Width) * bitmap.Width + i % bitmap.Width];
					texture.pixels[i] = new Color(c.Red / 255f, c.Green / 255f, c.Blue / 255f, c.Alpha / 255f);
				}
				return texture;
			}
		}
		
		static byte ToByte(float value)
		{
			return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255);
		}
	}
	
	public class Material
	{
		public Texture mainTexture;
	}
	
	public class Renderer : Component
	{
		public Material material = new Material();
	}
	
	public class AudioSource : Component
	{
		public bool isPlaying;
		
		public float time;
		
		public void Play()
		{
			isPlaying = true;
		}
	}
	
	public class Animation : Component
	{
		public bool isPlaying;
		
		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}
}
