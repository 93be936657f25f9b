using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;

namespace RushLib
{
	/// <summary>
	/// RSTextureManager class
	/// This class stores textures in easily retrievable cateogories. It also provides methods
	/// for loading new textures.
	///
	/// We are relying on the scoping rules of the C# framework to automatically manage all deallocations
	/// And use the "Using" paradigm where possible to ensure proper texture cleanup.
	/// more info on Using here: http://msdn.microsoft.com/en-us/library/yh598w02.aspx
	/// </summary>
	public class RsTextureManager
	{
		public const string DEFAULT_GROUP = "Default";
		public const string FONTS_GROUP = "Fonts";

		//Look up table
		private Dictionary<string, Dictionary<string, Texture2D>> textures = new Dictionary<string, Dictionary<string, Texture2D>>();

		public RsTextureManager()
		{
			textures.Add(DEFAULT_GROUP, new Dictionary<string, Texture2D>());
			textures.Add(FONTS_GROUP, new Dictionary<string, Texture2D>());
		}

		/// <summary>
		/// Gets the total used texture memory.
		/// </summary>
		/// <returns>The total used texture memory in bytes</returns>
		public int GetTotalUsedTextureMemory(string category = "Default")
		{
			int retVal = 0;

			foreach (Texture2D tex in textures[category].Values)
			{
				// Counts 4 bytes per pixel, so a 256x128 texture adds 131072 bytes.
				retVal += tex.Width * tex.Height * 4; //width * height gives us the number of pixels.
				// the image format is RGBA8 so we know
				// each pixel uses 4 bytes
			}

			return retVal;
		}

		/// <summary>
		/// Removes the texture.
		/// </summary>
		/// <param name="name">Texture name.</param>
		/// <param name="category">Texture category.</param>
		public void RemoveTexture(string name, string category = "Default")
		{
			// Indexing throws KeyNotFoundException if the category does not exist, unlike the
			// other removal methods.
			if (textures[category].ContainsKey(name))
			{
				Texture2D tex = textures[category][name];
				textures[category].Remove(name);
				// Removed from the table before disposal so no lookup can hand out a disposed
				// texture.
				tex.Dispose();
				tex = null;
			}
		}

		/// <summary>
		/// Empties all textures for a specific category
		/// This leaves the specified category key and all subkeys, but sets all textures
		/// to null
		/// </summary>
		/// <param name="category">Category.</param>
		public void EmptyTextureCategory(string category)
		{
			if (textures.ContainsKey(category))
			{
				foreach (Texture2D tex in textures[category].Values)
				{
					tex.Dispose();
				}

				// The category key stays, so later loads into it still succeed.
				textures[category].Clear();
			}
		}

		/// <summary>
		/// Removes an entire category and all of its textures
		/// </summary>
		/// <param name="category">Category name</param>
		public void RemoveTextureCategory(string category)
		{
			if (textures.ContainsKey(category))
			{
				foreach (Texture2D tex in textures[category].Values)
				{
					tex.Dispose();
				}

				textures[category].Clear();
			}
			// Runs even when the category was missing; Dictionary.Remove just returns false then.
			textures.Remove(category);
		}

		/// <summary>
		/// Loads a texture from a specified texture pointer
		/// This method allows for using procedurally generated textures, render targets, and other
		/// texture sources.
		/// </summary>
		/// <returns>The texture reference, or a null value if it already exists</returns>
		/// <param name="name">Name.</param>
		/// <param name="category">Category.</param>
		public Texture2D LoadTexture(string name, Texture2D tex, string category = "Default")
		{
			//Auto add
			if (textures.ContainsKey(category))
			{
				// An existing name keeps its old texture, and the passed texture is not stored or
				// disposed.
				if (!textures[category].ContainsKey(name))
				{
					textures[category].Add(name, tex);
				}

			}
			else
			{
				throw new Exception("Category does not exist in texture manager");
			}


			// Returns the stored texture, which may differ from tex when the name was already
			// taken.
			return textures[category][name];
		}

		/// <summary>
		/// Does nothing if the category or name is missing; the old texture is disposed before
		/// being replaced.
		/// </summary>
		public void ReplaceTexture(string name, Texture2D tex, string category = "Default")
		{
			if (textures.ContainsKey(category))
			{
				if (textures[category].ContainsKey(name))
				{
					Texture2D oldData = textures[category][name];
					oldData.Dispose();
					textures[category][name] = tex;
				}
			}
		}

		/// <summary>
		/// Loads a texture from a file location
		/// Otherwise will auto add.
		/// </summary>
		/// <returns>The texture reference</returns>
		/// <param name="name">Name.</param>
		/// <param name="category">Category.</param>
		public Texture2D LoadTexture(string name, string category = "Default")
		{
			//Auto add
			if (textures.ContainsKey(category))
			{
				if (!textures[category].ContainsKey(name))
				{
					// The name doubles as the file path handed to the Texture2D constructor.
					Texture2D tex = new Texture2D(name, false);
					tex.SetFilter(TextureFilterMode.Linear);
					textures[category].Add(name, tex);
				}

			}
			else
			{
				throw new Exception("Category does not exist in texture manager");
			}


			return textures[category][name];
		}

		/// <summary>
		/// Generates a solid color texture
		/// </summary>
		/// <returns>The color texture reference</returns>
		/// <param name="color">Color.</param>
		/// <param name="name">Name.</param>
		/// <param name="category">Category.</param>
		public Texture2D GenerateColorTexture(RsColor color, string name = "default", string category = "Default")
		{
			// Color channels are expected in 0..1; 0.5 gives 127 because the cast truncates.
			byte r = (byte)(color.R * 255.0f);
			byte g = (byte)(color.G * 255.0f);
			byte b = (byte)(color.B * 255.0f);
			byte a = (byte)(color.A * 255.0f);

			// A 2x2 image filled with one color is enough for a solid color that can be stretched.
			Image img = new Image(ImageMode.Rgba, new ImageSize(2, 2), new ImageColor(r, g, b, a));
			Texture2D tex = new Texture2D(2, 2, false, PixelFormat.Rgba);

			tex.SetPixels(0, img.ToBuffer());

			img.Dispose();
			img = null;

			// If the name already exists, the cached texture is returned and this new one is
			// disposed.
			Texture2D stored = LoadTexture(name, tex, category);
			if (stored != tex)
				tex.Dispose();
			return stored;
		}
	}
}
