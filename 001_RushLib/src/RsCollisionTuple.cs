/*
 * Plain holder for one queued check: the entity that gets pushed, its target, an optional side
 * filter and an optional callback.
 */
namespace RushLib
{
	public delegate void RsCollisionCallback(RsEntity entity1, RsEntity entity2);

	public class RsCollisionTuple
	{
		public RsEntity source;
		public RsEntity target;
		public RsAABBSide side;
		public RsCollisionCallback callback;
		
		public RsCollisionTuple (RsEntity source, RsEntity target, RsAABBSide side = RsAABBSide.NULL, RsCollisionCallback callback = null)
		{
			this.source = source;
			this.target = target;
			this.callback = callback;
			this.side = side;
		}
	}
}
