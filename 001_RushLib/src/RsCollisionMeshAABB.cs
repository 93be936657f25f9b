/*
 * Turns an entity's collision box into a minimum push-out vector. UpdateDataFromEntity fills
 * OverlapMesh, optionally moved by one step of velocity. Collide first calls Overlaps, which
 * rebuilds the corner vertices and edges only when the boxes intersect. It then projects both
 * boxes onto the normals of those edges and returns the smallest overlap as a negated vector.
 */
using System;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
	public class RsCollisionMeshAABB
	{
		private RsAABB overlapMesh;
		/// <summary>
		/// Three corners are enough because the two edges between them give both edge directions of
		/// a rectangle.
		/// </summary>
		private RsVector2[] vertices = new RsVector2[3];
		private RsVector2[] edges = new RsVector2[2];
		
		public RsAABB OverlapMesh { get { return overlapMesh; } set { overlapMesh = value; } }
		
		public RsCollisionMeshAABB ()
		{
			OverlapMesh = new RsAABB();
		}
		
		private void UpdateEdges()
		{
			for (int i = 0; i < 2; i++)
			{
				edges[i] = vertices[i + 1] - vertices[i];
			}
		}
		
		public void UpdateDataFromEntity(RsEntity inSpr)
		{
			OverlapMesh.X = inSpr.X + inSpr.CollisionOffsetX;
			OverlapMesh.Y = inSpr.Y + inSpr.CollisionOffsetY;
			OverlapMesh.Width = inSpr.CollisionWidth;
			OverlapMesh.Height = inSpr.CollisionHeight;
		}
		
		/// <summary>
		/// Moving the box by the velocity tests where the entity would be after its next step, not
		/// where it is now.
		/// </summary>
		public void UpdateDataFromEntity(RsEntity inSpr, RsVector2 velocity)
		{
			OverlapMesh.X = inSpr.X + inSpr.CollisionOffsetX + velocity.X;
			OverlapMesh.Y = inSpr.Y + inSpr.CollisionOffsetY + velocity.Y;
			OverlapMesh.Width = inSpr.CollisionWidth;
			OverlapMesh.Height = inSpr.CollisionHeight;
		}
		
		/// <summary>
		/// Corners are (X,Y), (X,Y+Height) and (X+Width,Y+Height), so the edges become (0,Height)
		/// and (Width,0) and their normals lie along the axes.
		/// </summary>
		public void UpdateCollideData()
		{
			vertices[0].X = OverlapMesh.X;
			vertices[0].Y = OverlapMesh.Y;
			
			vertices[1].X = OverlapMesh.X;
			vertices[1].Y = OverlapMesh.Y + OverlapMesh.Height;
			
			vertices[2].X = OverlapMesh.X + OverlapMesh.Width;
			vertices[2].Y = OverlapMesh.Y + OverlapMesh.Height;
			
			UpdateEdges();
		}
		
		/// <summary>
		/// Vertices and edges are refreshed only on a hit, so after a miss they can lag behind
		/// OverlapMesh.
		/// </summary>
		public bool Overlaps(RsCollisionMeshAABB other)
		{
			if (OverlapMesh.Overlaps(other.OverlapMesh))
			{
				UpdateCollideData();
				other.UpdateCollideData();
				return true;
			}
			return false;
		}
		
		public bool Overlaps(RsCollisionMeshAABB mesh1, RsCollisionMeshAABB mesh2)
		{
			if (mesh1.OverlapMesh.Overlaps(mesh2.OverlapMesh))
			{
				mesh1.UpdateCollideData();
				mesh2.UpdateCollideData();
				return true;
			}
			return false;
		}
		
		public RsVector2 Collide(RsCollisionMeshAABB mesh2)
		{
			return Collide (this, mesh2);
		}
		
		/// <summary>
		/// Returns RsVector2.Zero when the boxes do not overlap. Otherwise it returns the axis with
		/// the least absolute overlap, scaled by that overlap and negated.
		/// </summary>
		public RsVector2 Collide(RsCollisionMeshAABB mesh1, RsCollisionMeshAABB mesh2)
		{
			if (!Overlaps(mesh1, mesh2))
			{
				return RsVector2.Zero;
			}
			
			RsVector2 smallesAxis = RsVector2.Zero;
			float overlap = float.MaxValue;
			
			RsVector2[] n1 = mesh1.GetNormalizedPerpendicularEdges();
			RsVector2[] n2 = mesh2.GetNormalizedPerpendicularEdges();

			for (int i = 0; i < 2; i++)
			{
				RsVector2 axis = n1[i];
				RsProjection a1 = mesh1.Project(ref axis);
				RsProjection a2 = mesh2.Project(ref axis);
				
				float o = a1.GetOverlap(a2);
				// The strict comparison keeps the earlier axis on ties, so mesh1's axes win over
				// mesh2's. Example: 10x10 boxes at (0,0) and (8,0) project to [0,10] and [8,18] on
				// x but coincide on y, so x is chosen.
				if (System.Math.Abs(o) < System.Math.Abs(overlap))
				{
					overlap = o;
					smallesAxis = axis;
				}
			}

			for (int i = 0; i < 2; i++)
			{
				RsVector2 axis = n2[i];
				RsProjection a1 = mesh1.Project(ref axis);
				RsProjection a2 = mesh2.Project(ref axis);
				
				float o = a1.GetOverlap(a2);
				if (System.Math.Abs(o) < System.Math.Abs(overlap))
				{
					overlap = o;
					smallesAxis = axis;
				}
			}
			
			smallesAxis.X = smallesAxis.X * overlap;
			smallesAxis.Y = smallesAxis.Y * overlap;
			smallesAxis = -smallesAxis;
			
			return smallesAxis;
		}
		
		/// <summary>
		/// Takes the min and max of the three corners' dot products with the axis. The else-if is
		/// enough because min never exceeds max.
		/// </summary>
		public RsProjection Project(ref RsVector2 axis)
		{
			float min = RsMath.DotProduct (axis, vertices[0]);
			float max = min;
			
			for (int i = 1; i < 3; i++)
			{
				float p = RsMath.DotProduct (axis, vertices[i]);
				
				if (p < min)
				{
					min = p;
				}
				else if(p > max)
				{
					max = p;
				}
			}
			
			return new RsProjection(min, max);
		}
		
		public RsVector2[] GetNormalizedPerpendicularEdges()
		{
			RsVector2[] norms = new RsVector2[2];
			
			for (int i = 0; i < 2; i++)
			{
				RsVector2 norm = RsMath.GetPerpendicularEdge(edges[i]);
				RsMath.Normalize (ref norm);
				norms[i] = norm;
			}
			
			return norms;
		}
		
	}
}
