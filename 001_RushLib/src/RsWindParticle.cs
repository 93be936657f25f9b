/*
 * Sprite with an extra settable LifeTime counter that an emitter counts down.
 */
namespace RushLib
{
	public class RsWindParticle : RsSprite
	{
		public RsWindParticle (string path) : base(path)
		{
		}
		
		private int lifeTime = 0;
		
		public int LifeTime { get { return lifeTime; } set { lifeTime = value; } }
	}
}
