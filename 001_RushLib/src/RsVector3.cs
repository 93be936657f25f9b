/*
 * Three-component float vector value type; its operators work per component like those of
 * RsVector2, and Z is handled the same way.
 */
namespace RushLib
{
	public struct RsVector3
	{
		public float X;
		public float Y;
		public float Z;

		public RsVector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		/// <summary>
		/// Zero and One return a fresh value on every read.
		/// </summary>
		public static RsVector3 Zero
		{
			get
			{
				return new RsVector3(0, 0, 0);
			}
		}
		
		public static RsVector3 One
		{
			get
			{
				return new RsVector3(1, 1, 1);
			}
		}

		public static RsVector3 operator -(RsVector3 vec)
		{
			// vec is a copy of the argument, so negating its fields here does not touch the
			// caller's vector.
			vec.X = -vec.X;
			vec.Y = -vec.Y;
			vec.Z = -vec.Z;
			
			return vec;
		}
		
		public static RsVector3 operator +(RsVector3 vec, RsVector3 vec2)
		{
			vec.X = vec.X + vec2.X;
			vec.Y = vec.Y + vec2.Y;
			vec.Z = vec.Z + vec2.Z;
			
			return vec;
		}
		
		public static RsVector3 operator -(RsVector3 vec, RsVector3 vec2)
		{
			vec.X = vec.X - vec2.X;
			vec.Y = vec.Y - vec2.Y;
			vec.Z = vec.Z - vec2.Z;
			
			return vec;
		}
		
		public static RsVector3 operator *(RsVector3 vec, RsVector3 vec2)
		{
			vec.X = vec.X * vec2.X;
			vec.Y = vec.Y * vec2.Y;
			vec.Z = vec.Z * vec2.Z;
			
			return vec;
		}
		
		public static RsVector3 operator /(RsVector3 vec, RsVector3 vec2)
		{
			// Divides per component, so a zero component in vec2 yields infinity or NaN in that
			// component only: (1, 0, 2) / (0, 0, 1) gives (infinity, NaN, 2).
			vec.X = vec.X / vec2.X;
			vec.Y = vec.Y / vec2.Y;
			vec.Z = vec.Z / vec2.Z;
			
			return vec;
		}
		
		public static RsVector3 operator +(RsVector3 vec, float scalar)
		{
			vec.X = vec.X + scalar;
			vec.Y = vec.Y + scalar;
			vec.Z = vec.Z + scalar;
			
			return vec;
		}
		
		public static RsVector3 operator -(RsVector3 vec, float scalar)
		{
			vec.X = vec.X - scalar;
			vec.Y = vec.Y - scalar;
			vec.Z = vec.Z - scalar;
			
			return vec;
		}
		
		public static RsVector3 operator *(RsVector3 vec, float scalar)
		{
			// Scales all three components: (1, 2, 3) * 2 gives (2, 4, 6).
			vec.X = vec.X * scalar;
			vec.Y = vec.Y * scalar;
			vec.Z = vec.Z * scalar;
			
			return vec;
		}
		
		public static RsVector3 operator /(RsVector3 vec, float scalar)
		{
			vec.X = vec.X / scalar;
			vec.Y = vec.Y / scalar;
			vec.Z = vec.Z / scalar;
			
			return vec;
		}

		public static bool operator ==(RsVector3 vec1, RsVector3 vec2)
		{
			// True only when X, Y and Z match exactly as floats; != is defined as its negation.
			if (vec1.X == vec2.X &&
			    vec1.Y == vec2.Y &&
			    vec1.Z == vec2.Z)
			{
				return true;
			}
			
			return false;
		}
		
		public static bool operator !=(RsVector3 vec1, RsVector3 vec2)
		{
			if (vec1 == vec2)
				return false;
			
			return true;
		}
	}
}
