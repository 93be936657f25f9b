// Stand-in for the console runtime's Sce.PlayStation.Core: the vector and matrix types the game
// calls, and the console's file areas (/Application beside the program, the /Documents save area).
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		internal Vector3 Normalized()
		{
			float length = (float)Math.Sqrt(Dot(this, this));
			return new Vector3(X / length, Y / length, Z / length);
		}
	}

	/// <summary>
	/// Four floats; R, G, B and A name the same values as X, Y, Z and W.
	/// </summary>
	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public float R { get { return X; } set { X = value; } }
		public float G { get { return Y; } set { Y = value; } }
		public float B { get { return Z; } set { Z = value; } }
		public float A { get { return W; } set { W = value; } }
	}

	/// <summary>
	/// A 4x4 matrix for column vectors, stored row by row.
	/// </summary>
	public struct Matrix4
	{
		private float[] m;

		private float this[int row, int column]
		{
			get { return m[row * 4 + column]; }
			set { m[row * 4 + column] = value; }
		}

		private static Matrix4 Identity()
		{
			Matrix4 result = new Matrix4 { m = new float[16] };
			for (int i = 0; i < 4; i++)
			{
				result[i, i] = 1;
			}
			return result;
		}

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 result = Identity();
			result[0, 0] = 2 / (right - left);
			result[1, 1] = 2 / (top - bottom);
			result[2, 2] = -2 / (far - near);
			result[0, 3] = -(right + left) / (right - left);
			result[1, 3] = -(top + bottom) / (top - bottom);
			result[2, 3] = -(far + near) / (far - near);
			return result;
		}

		public static Matrix4 LookAt(Vector3 eye, Vector3 center, Vector3 up)
		{
			Vector3 f = new Vector3(center.X - eye.X, center.Y - eye.Y, center.Z - eye.Z).Normalized();
			Vector3 s = Vector3.Cross(f, up).Normalized();
			Vector3 u = Vector3.Cross(s, f);
			Matrix4 result = Identity();
			float[] rows = { s.X, s.Y, s.Z, -Vector3.Dot(s, eye), u.X, u.Y, u.Z, -Vector3.Dot(u, eye), -f.X, -f.Y, -f.Z, Vector3.Dot(f, eye) };
			Array.Copy(rows, result.m, rows.Length);
			return result;
		}

		/// <summary>
		/// Rotates about X first, then Z, then Y, by the angles (radians) in the vector.
		/// </summary>
		public static void RotationXzy(ref Vector3 angles, out Matrix4 result)
		{
			Matrix4 x = Identity(), y = Identity(), z = Identity();
			float cx = (float)Math.Cos(angles.X), sx = (float)Math.Sin(angles.X);
			float cy = (float)Math.Cos(angles.Y), sy = (float)Math.Sin(angles.Y);
			float cz = (float)Math.Cos(angles.Z), sz = (float)Math.Sin(angles.Z);
			x[1, 1] = cx; x[1, 2] = -sx; x[2, 1] = sx; x[2, 2] = cx;
			y[0, 0] = cy; y[0, 2] = sy; y[2, 0] = -sy; y[2, 2] = cy;
			z[0, 0] = cz; z[0, 1] = -sz; z[1, 0] = sz; z[1, 1] = cz;
			result = y * z * x;
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			Matrix4 result = new Matrix4 { m = new float[16] };
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					float sum = 0;
					for (int k = 0; k < 4; k++)
					{
						sum += a[row, k] * b[k, column];
					}
					result[row, column] = sum;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// The console's file areas on this machine.
	/// </summary>
	internal static class ConsoleFiles
	{
		private const string APPLICATION = "/Application/";

		/// <summary>
		/// The console's save area is made when the program starts, as the console has it ready.
		/// </summary>
		[ModuleInitializer]
		internal static void Start()
		{
			Directory.CreateDirectory("/Documents");
		}

		/// <summary>
		/// Maps an /Application/ path to the Application folder beside the running program, and
		/// throws FileNotFoundException for a missing file, as the console does.
		/// </summary>
		internal static string Open(string path)
		{
			string local = path;
			if (path.StartsWith(APPLICATION, StringComparison.Ordinal))
			{
				local = Path.Combine(AppContext.BaseDirectory, "Application", path.Substring(APPLICATION.Length));
			}
			if (!File.Exists(local))
			{
				throw new FileNotFoundException("File not found.", path);
			}
			return local;
		}
	}
}
