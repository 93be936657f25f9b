/*
 * Stores an RGBA color as floats, normally from 0 to 1, with constructors for float, double and
 * byte components.
 */
namespace RushLib
{
	public struct RsColor
	{
		public RsColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		public RsColor(double r, double g, double b, double a)
		{
			R = (float)r;
			G = (float)g;
			B = (float)b;
			A = (float)a;
		}
		
		/// <summary>
		/// Divides each byte by 255, so 255 gives 1.0 and 51 gives 0.2; alpha defaults to fully
		/// opaque.
		/// </summary>
		public static RsColor FromByteValues(byte r, byte g, byte b, byte a = 255)
		{
			return new RsColor(r/255.0f, g/255.0f, b/255.0f, a/255.0f);
		}

		public static RsColor White { get; private set; } = new RsColor(1, 1, 1, 1);

		public static RsColor Black { get; private set; } = new RsColor(0, 0, 0, 1);

		public float R;
        public float G;
		public float B;
		public float A;
	}
}
