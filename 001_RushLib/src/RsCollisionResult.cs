/*
 * Holds one collision outcome; a new instance starts with no entity, a zero MTV and side NULL.
 */
namespace RushLib
{
	public class RsCollisionResult
	{
		public RsEntity Sprite { get; set; }
		public RsVector2 MTV { get; set; }
		public RsAABBSide Side { get; set; }
		
		public RsCollisionResult ()
		{
			Sprite = null;
			MTV = RsVector2.Zero;
			Side = RsAABBSide.NULL;
		}
	}
}
