/*
 * Static helpers for 2D vector maths, point-in-rectangle tests, random choices and mapping
 * normalized coordinates onto the engine's screen size, all sharing one Random instance.
 */
using System;
using System.Linq;

namespace RushLib
{
	public class RsMath
	{
		public static readonly float	DEGREES_45_RAD		= 0.7853982f;
		public static readonly float	DEGREES_90_RAD		= 1.5707964f;
		public static readonly float	DEGREES_135_RAD		= 2.3561945f;
		public static readonly float	DEGREES_180_RAD		= 3.1415927f;
		public static readonly float	DEGREES_225_RAD		= 3.9269907f;
		public static readonly float	DEGREES_270_RAD		= 4.712389f;
		public static readonly float	DEGREES_315_RAD		= 5.497787f;

		public static Random			Random				= new Random();

		public static T RandomEnumValue<T>()
		{
			// Orders every enum value by a random key and takes the first, which gives each value
			// an equal chance; an enum with no values returns default(T).
			return Enum.GetValues(typeof(T))
						.Cast<T>()
						.OrderBy(x => Random.Next())
						.FirstOrDefault();
		}

		public static void ConvertNormalizedCoordinatesToScreenCoordinates(ref float x, ref float y)
		{
			// Shifts -0.5..0.5 to 0..1 before scaling, so x = 0 on an 800-wide screen becomes 400.
			x += 0.5f;
			y += 0.5f;

			x *= RsEngine.Get().ScreenWidth;
			y *= RsEngine.Get().ScreenHeight;
		}

		public static bool DoesPointIntersectRectangle(int ptX, int ptY, int rectX, int rectY, int rectWidth, int rectHeight)
		{
			// Edges are inclusive: a rectangle at 10 with width 5 accepts points from 10 to 15.
			if (ptX >= rectX && ptX <= rectX + rectWidth)
			{
				if (ptY >= rectY && ptY <= rectY + rectHeight)
				{
					return true;
				}
			}
			return false;
		}

		public static bool DoesPointIntersectRectangle(float ptX, float ptY, float rectX, float rectY, float rectWidth, float rectHeight)
		{
			if (ptX >= rectX && ptX <= rectX + rectWidth)
			{
				if (ptY >= rectY && ptY <= rectY + rectHeight)
				{
					return true;
				}
			}
			return false;
		}
		
		public static RsVector2 GetDirectionVector(RsVector2 source, RsVector2 destination)
		{
			RsVector2 dirVec = RsVector2.Zero;
			dirVec.X = destination.X - source.X;
			dirVec.Y = destination.Y - source.Y;
			
			// Equal source and destination give a zero vector, which Normalize turns into NaN
			// components.
			Normalize(ref dirVec);
			return dirVec;
		}

		public static RsVector2 GetDirectionVector(float x1,float y1, float x2,float y2)
		{
			RsVector2 vec1 = new RsVector2(x1, y1);
			RsVector2 vec2 = new RsVector2(x2, y2);

			return GetDirectionVector(vec1, vec2);
		}

		public static float GetDistance(RsVector2 point1, RsVector2 point2)
		{
			return GetDistance(point1.X, point1.Y, point2.X, point2.Y);
		}
		
		public static float GetDistance(float point1X, float point1Y, float point2X, float point2Y)
		{
			return (float)(Math.Sqrt((point2X - point1X)*(point2X-point1X) + (point2Y-point1Y)*(point2Y-point1Y)));
		}

		public static bool ProbabilityRoll(float chance)
		{
			// NextDouble returns values in [0, 1), so chance 0.3 is true about 30% of the time,
			// and any chance of 1 or more is always true.
			if (Random.NextDouble() > chance)
				return false;

			return true;
		}

		/// <summary>
		/// Turns the vector a quarter turn, (x, y) to (-y, x); a zero vector throws.
		/// </summary>
		public static RsVector2 GetPerpendicularEdge(RsVector2 inVec)
		{
			RsVector2 edgeVector = RsVector2.Zero;

			if (inVec.Y != 0)
			{
				edgeVector.X = (-inVec.Y);
				edgeVector.Y = inVec.X;
			}
			else if (inVec.X != 0)
			{
				// With Y at 0, the X component stays 0, so (3, 0) turns into (0, 3).
				edgeVector.Y = inVec.X;
			}
			else
			{
				throw new Exception("Zero vector passed into function");
			}
			return edgeVector;
		}
		
		public static float DotProduct(RsVector2 vec1, RsVector2 vec2)
		{
			return (vec1.X*vec2.X) + (vec1.Y*vec2.Y);
		}

		public static void Normalize(ref RsVector2 vec1)
		{
			// Scales the vector in place to length 1: (3, 4) has magnitude 5 and becomes (0.6,
			// 0.8).
			float magnitude = (float)Math.Sqrt((vec1.X*vec1.X) + (vec1.Y*vec1.Y));
			vec1.X = vec1.X / magnitude;
			vec1.Y = vec1.Y / magnitude;
		}
	}
}
