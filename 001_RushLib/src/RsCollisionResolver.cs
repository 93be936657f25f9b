/*
 * Collects collision pairs and resolves them first in, first out. Each check builds the projected
 * meshes of both entities and computes a push vector. Any non-zero vector fires the callback. The
 * push is added to the source's velocity, but only if its direction matches the requested side or
 * no side was requested.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
	public struct RsVertex
	{
		public float X;
		public float Y;
		public float Z;
	}
	
	public enum RsAABBSide
	{
		NULL,
		BOTTOM,
		TOP,
		LEFT,
		RIGHT,
		OTHER,
	}
	
	public class RsCollisionResolver
	{
		private Queue<RsCollisionTuple> queue = new Queue<RsCollisionTuple>();
		
		public RsCollisionResolver ()
		{
		}
		
		public void AddCollisionTuple(RsCollisionTuple tuple)
		{
			queue.Enqueue (tuple);
		}
		
		public void ProcessCollisions ()
		{
			// Tuples enqueued by a callback during this loop are handled in the same call, because
			// the loop runs until the queue is empty.
			while(queue.Count > 0)
			{
				RsCollisionTuple tuple = queue.Dequeue ();
				PerformCollision (tuple.source, tuple.target, tuple.side, tuple.callback);
			}
		}
		
		private void PerformCollision (RsEntity source, RsEntity target, RsAABBSide side = RsAABBSide.NULL, RsCollisionCallback callback = null)
		{
			RsCollisionMeshAABB mesh1 = source.GetProjectedCollisionMesh();
			RsCollisionMeshAABB mesh2 = target.GetProjectedCollisionMesh();
			
			RsVector2 collideVector = mesh1.Collide(mesh1, mesh2);
			
			if (collideVector != RsVector2.Zero)
			{
				if (callback != null)
				{
					callback(source, target);
				}
				
				RsAABBSide tside;
				
				// Classifies the push by its direction. A pure +x push is RIGHT and a pure -y push
				// is TOP, while any push with both components non-zero is OTHER.
				if (collideVector.X > 0 && collideVector.Y == 0)
				{
					tside = RsAABBSide.RIGHT;
				}
				else if (collideVector.X < 0 && collideVector.Y == 0)
				{
					tside = RsAABBSide.LEFT;
				}
				else if (collideVector.Y > 0 && collideVector.X == 0)
				{
					tside = RsAABBSide.BOTTOM;
				}
				else if (collideVector.Y < 0 && collideVector.X == 0)
				{
					tside = RsAABBSide.TOP;
				}
				else if (collideVector.Y == 0 && collideVector.X == 0)
				{
					tside = RsAABBSide.NULL;
				}
				else
				{
					tside = RsAABBSide.OTHER;
				}
				
				// With a side requested, the push applies only when the classified side matches.
				// The target's velocity is never changed.
				if (side != RsAABBSide.NULL)
				{
					if (tside == side)
					{
						source.VelocityX += collideVector.X;
						source.VelocityY += collideVector.Y;
					}
				}
				else
				{
					source.VelocityX += collideVector.X;
					source.VelocityY += collideVector.Y;
				}
			}
		}
		
	}
}
