/*
 * Two-component float vector value type with component-wise arithmetic and exact equality
 * operators.
 */
namespace RushLib
{
	public struct RsVector2
	{
		public float X;
		public float Y;

		public RsVector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// Builds a new value on each read.
		/// </summary>
		public static RsVector2 Zero
		{
			get
			{
				return new RsVector2(0, 0);
			}
		}

		public static RsVector2 One
		{
			get
			{
				return new RsVector2(1, 1);
			}
		}

		public static RsVector2 operator -(RsVector2 vec)
		{
			// Operands arrive as copies, so every operator changes and returns its own copy and
			// leaves the caller's vectors untouched.
			vec.X = -vec.X;
			vec.Y = -vec.Y;
			
			return vec;
		}

		public static RsVector2 operator +(RsVector2 vec, RsVector2 vec2)
		{
			vec.X = vec.X + vec2.X;
			vec.Y = vec.Y + vec2.Y;
			
			return vec;
		}
		
		public static RsVector2 operator -(RsVector2 vec, RsVector2 vec2)
		{
			vec.X = vec.X - vec2.X;
			vec.Y = vec.Y - vec2.Y;
			
			return vec;
		}
		
		public static RsVector2 operator *(RsVector2 vec, RsVector2 vec2)
		{
			// Multiplies per component rather than forming a dot product: (2, 3) * (4, 5) gives
			// (8, 15).
			vec.X = vec.X * vec2.X;
			vec.Y = vec.Y * vec2.Y;
			
			return vec;
		}
		
		public static RsVector2 operator /(RsVector2 vec, RsVector2 vec2)
		{
			vec.X = vec.X / vec2.X;
			vec.Y = vec.Y / vec2.Y;
			
			return vec;
		}

		public static RsVector2 operator +(RsVector2 vec, float scalar)
		{
			// Adds the scalar to both components: (1, 2) + 3 gives (4, 5).
			vec.X = vec.X + scalar;
			vec.Y = vec.Y + scalar;
			
			return vec;
		}
		
		public static RsVector2 operator -(RsVector2 vec, float scalar)
		{
			vec.X = vec.X - scalar;
			vec.Y = vec.Y - scalar;
			
			return vec;
		}
		
		public static RsVector2 operator *(RsVector2 vec, float scalar)
		{
			vec.X = vec.X * scalar;
			vec.Y = vec.Y * scalar;
			
			return vec;
		}
		
		public static RsVector2 operator /(RsVector2 vec, float scalar)
		{
			vec.X = vec.X / scalar;
			vec.Y = vec.Y / scalar;
			
			return vec;
		}

		public static bool operator ==(RsVector2 vec1, RsVector2 vec2)
		{
			// Compares floats exactly, so the results of separate calculations that differ in the
			// last bit are unequal.
			if (vec1.X == vec2.X &&
				vec1.Y == vec2.Y)
			{
				return true;
			}

			return false;
		}
		
		public static bool operator !=(RsVector2 vec1, RsVector2 vec2)
		{
			if (vec1 == vec2)
				return false;

			return true;
		}
	}
}
