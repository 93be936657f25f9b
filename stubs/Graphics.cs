// Stand-in for the console runtime's Sce.PlayStation.Core.Graphics. It draws no pixels: each frame
// it notes which textures were drawn, prints a "screen:" line when that set changes, and paces
// SwapBuffers to at most 60 frames a second, as the console's display does.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public enum EnableMode { DepthTest, Blend }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { One, OneMinusSrcAlpha }
	public enum DrawMode { Triangles }
	public enum VertexFormat { Float2 = 2, Float4 = 4 }
	public enum PixelFormat { Rgba }
	public enum TextureFilterMode { Linear }

	public struct ScreenSize
	{
		public int Width;
		public int Height;
	}

	public class GraphicsContext
	{
		private const double FRAME_MILLISECONDS = 1000.0 / 60.0;

		private readonly Stopwatch frameClock = Stopwatch.StartNew();
		private HashSet<string> lastFrame = new HashSet<string>();
		private List<string> currentFrame = new List<string>();
		private Texture2D texture;

		public ScreenSize Screen { get; } = new ScreenSize { Width = 960, Height = 544 };

		public void Enable(EnableMode mode) { }
		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor source, BlendFuncFactor destination) { }
		public void SetBlendFuncAlpha(BlendFuncMode mode, BlendFuncFactor source, BlendFuncFactor destination) { }
		public void SetClearColor(float r, float g, float b, float a) { }
		public void Clear() { }
		public void SetShaderProgram(ShaderProgram program) { }
		public void SetVertexBuffer(int index, VertexBuffer buffer) { }

		public void SetTexture(int index, Texture2D texture)
		{
			this.texture = texture;
		}

		public void DrawArrays(DrawMode mode, int first, int count)
		{
			if (count > 0 && texture != null && !currentFrame.Contains(texture.Name))
			{
				currentFrame.Add(texture.Name);
			}
		}

		public void SwapBuffers()
		{
			if (!lastFrame.SetEquals(currentFrame))
			{
				Console.WriteLine("screen: " + string.Join(", ", currentFrame));
				lastFrame = new HashSet<string>(currentFrame);
			}
			currentFrame = new List<string>();

			double wait = FRAME_MILLISECONDS - frameClock.Elapsed.TotalMilliseconds;
			if (wait > 0)
			{
				Thread.Sleep(TimeSpan.FromMilliseconds(wait));
			}
			frameClock.Restart();
		}
	}

	public class ShaderProgram
	{
		private readonly string source;
		private readonly Dictionary<int, string> uniforms = new Dictionary<int, string>();

		public ShaderProgram(byte[] source)
		{
			this.source = Encoding.UTF8.GetString(source);
		}

		/// <summary>
		/// Throws, as a failed binding would, when the program declares no such uniform.
		/// </summary>
		public void SetUniformBinding(int index, string name)
		{
			if (!source.Contains(name))
			{
				throw new ArgumentException("Uniform not found in shader program: " + name);
			}
			uniforms[index] = name;
		}

		public void SetUniformValue(int index, ref Matrix4 value)
		{
			if (!uniforms.ContainsKey(index))
			{
				throw new ArgumentException("No uniform bound at index " + index);
			}
		}
	}

	public class VertexBuffer
	{
		private readonly int vertexCount;
		private readonly int vertexBytes;

		/// <summary>
		/// Each format is the number of floats it gives one vertex.
		/// </summary>
		public VertexBuffer(int vertexCount, int indexCount, VertexFormat[] formats)
		{
			this.vertexCount = vertexCount;
			foreach (VertexFormat format in formats)
			{
				vertexBytes += (int)format * sizeof(float);
			}
		}

		/// <summary>
		/// Throws, as the console's upload does, when the array holds more vertices than the buffer
		/// or its vertices are not laid out as the formats declare.
		/// </summary>
		public void SetVertices(Array vertices)
		{
			if (vertices.Length > vertexCount || Marshal.SizeOf(vertices.GetType().GetElementType()) != vertexBytes)
			{
				throw new ArgumentException("Vertices do not fit the vertex buffer");
			}
		}
		public void SetIndices(ushort[] indices) { }
	}

	public class Texture2D : IDisposable
	{
		private byte[] pixels;

		/// <summary>
		/// A file texture is named by its path, a made one by its size.
		/// </summary>
		internal string Name { get; }
		public int Width { get; }
		public int Height { get; }

		/// <summary>
		/// Reads the size from the PNG file's header (width and height follow the 8-byte signature
		/// and the IHDR chunk's length and type, big-endian).
		/// </summary>
		public Texture2D(string path, bool mipmap)
		{
			byte[] header = new byte[24];
			using (FileStream file = File.OpenRead(ConsoleFiles.Open(path)))
			{
				if (file.Read(header, 0, header.Length) < header.Length || header[1] != 'P' || header[2] != 'N' || header[3] != 'G')
				{
					throw new InvalidDataException("Not a PNG file: " + path);
				}
			}
			Width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			Height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			Name = path;
		}

		public Texture2D(int width, int height, bool mipmap, PixelFormat format)
		{
			Width = width;
			Height = height;
			Name = width + "x" + height;
		}

		public void SetFilter(TextureFilterMode mode) { }

		public void SetPixels(int level, byte[] pixels)
		{
			if (pixels.Length != Width * Height * 4)
			{
				throw new ArgumentException("Pixel data does not match the texture size");
			}
			this.pixels = pixels;
		}

		public void Dispose()
		{
			pixels = null;
		}
	}
}
