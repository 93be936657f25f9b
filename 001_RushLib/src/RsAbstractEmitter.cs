/*
 * Base for particle emitters. AddSpritePath records source images and sub-rectangles, and
 * subclasses turn these into sprites held in the sprites list. Emit and Stop toggle canEmit, which
 * gates ShiftParticles here and the per-frame work in the subclasses.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
	public struct RsParticleInfo
	{
		public string path;
		public int subRectX;
		public int subRectY;
		public int subRectWidth;
		public int subRectHeight;
	}
	
	public class RsAbstractEmitter : RsEntity
	{
		protected List<RsParticleInfo> imagePaths = new List<RsParticleInfo>();
		protected List<RsSprite> sprites = new List<RsSprite>();
		protected bool canEmit = false;
		
		public RsAbstractEmitter () : base(0,0)
		{
		}
		
		/// <summary>
		/// Moves the particles only while emitting, so a stopped emitter ignores shifts.
		/// </summary>
		public void ShiftParticles(float x, float y)
		{
			if(canEmit)
			{
				foreach (RsSprite sprite in sprites)
				{
					sprite.X += x;
					sprite.Y += y;
				}
			}
		}
		
		public void AddSpritePath(string path, int sX, int sY, int sWidth, int sHeight)
		{
			RsParticleInfo info;
			info.path = path;
			info.subRectX = sX;
			info.subRectY = sY;
			info.subRectWidth = sWidth;
			info.subRectHeight = sHeight;
			imagePaths.Add (info);
		}
		
		/// <summary>
		/// Only sprites already in the list get the new depth; sprites added after this call are
		/// not updated here.
		/// </summary>
		protected override void OnZDepthChange (float z)
		{
			base.OnZDepthChange (z);
			foreach(RsSprite sprite in sprites)
			{
				sprite.ZDepth = z;
			}
		}
		
		public virtual void Emit()
		{
			canEmit = true;
		}
		
	    public virtual void Stop()
		{
			canEmit = false;
		}
	}
}
