/*
 * Defines a test state whose Init adds three RsString entities at fixed positions; Update only
 * calls the base.
 */
using RushLib;

namespace NekoRush
{
	public class FontTest : RsState
	{
		public FontTest()
		{
		}
		
		protected override void Init()
		{
			RsString s = new RsString("SOMETET");
			s.X = 100;
			s.Y = 100;
			AddEntity(s);

			RsString s2 = new RsString("This is a test. All the other tests are fake.");
			s2.X = 200;
			s2.Y = 200;
			AddEntity(s2);

			RsString s3 = new RsString("SOMETEXT");
			s3.X = 100;
			s3.Y = 400;
			AddEntity(s3);
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

		}

		
	}
}
