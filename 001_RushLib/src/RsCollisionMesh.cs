/*
 * Builds a four-corner polygon from an entity's collision box and tests two such polygons with the
 * separating axis theorem. UpdateDataFromEntity refills the vertices and then the edge list, and
 * both must be current before testing, since the axes come from edges and the extents from
 * vertices. Overlaps and Collide act only on the two meshes passed in, not on the instance they
 * are called on. Collide returns the push that separates the first mesh from the second, or zero
 * when they do not overlap.
 */
using System.Collections.Generic;
using System;

namespace RushLib
{
    /// <summary>
    /// Collision mesh class for shapes that are not necessarily AABBs
    /// </summary>
    public class RsCollisionMesh
    {
        private List<RsVector2> vertices = new List<RsVector2>();      // Vertices define each point of the collision mesh shape/polygonc
        private List<RsVector2> edges = new List<RsVector2>();         // Edge vectors are used for SAT

        public RsCollisionMesh()
        {        
        }

        /// <summary>
        /// Each edge runs from one vertex to the next, and a final edge closes the loop from the
        /// last vertex back to the first, so four corners give four edges.
        /// </summary>
        private void UpdateEdges()
        {
            edges.Clear();

            for(int i=0; i<vertices.Count-1; i++)
            {
                edges.Add(vertices[i+1] - vertices[i]);   
            }
            edges.Add(vertices[0] - vertices[vertices.Count-1]);
        }

        // For sprites, build a AABB from the entity
        public void UpdateDataFromEntity(RsEntity inSpr)
        {
            vertices.Clear();

            // Corners are added in order around the box (origin, plus height, plus width and
            // height, plus width), so each consecutive pair shares a side.
            vertices.Add(new RsVector2(inSpr.X + inSpr.CollisionOffsetX, inSpr.Y + inSpr.CollisionOffsetY));
            vertices.Add(new RsVector2(inSpr.X + inSpr.CollisionOffsetX, inSpr.Y + inSpr.CollisionHeight + inSpr.CollisionOffsetY));
            vertices.Add(new RsVector2(inSpr.X + inSpr.CollisionOffsetX + inSpr.CollisionWidth, inSpr.Y + inSpr.CollisionHeight + inSpr.CollisionOffsetY));
            vertices.Add(new RsVector2(inSpr.X + inSpr.CollisionOffsetX + inSpr.CollisionWidth, inSpr.Y + inSpr.CollisionOffsetY));

            UpdateEdges();
        }

        /// <summary>
        /// Checks, if two meshes overlay (Using SAT Algorithm)
        /// </summary>
        public bool Overlaps(RsCollisionMesh mesh1, RsCollisionMesh mesh2)
        {
            // Any axis on which the two projections do not overlap separates the shapes, so the
            // first such axis returns false.
            List<RsVector2> perp1 = mesh1.GetNormalizedPerpendicularEdges();
            List<RsVector2> perp2 = mesh2.GetNormalizedPerpendicularEdges();
            
            // Test mesh1
            for (int a = 0; a < perp1.Count; a++)
            {
                RsVector2 axis = perp1[a];
                RsProjection p1 = mesh1.Project(axis);
                RsProjection p2 = mesh2.Project(axis);
                if (!p1.Overlaps(p2))
                {
                    return false;
                }
            }

            // Test mesh2
            for (int a = 0; a < perp2.Count; a++)
            {
                RsVector2 axis = perp2[a];
                RsProjection p1 = mesh1.Project(axis);
                RsProjection p2 = mesh2.Project(axis);
                if (!p1.Overlaps(p2))
                {
                    return false;
                }
            }
            return true;
        }

        public RsVector2 Collide(RsCollisionMesh mesh1, RsCollisionMesh mesh2)
        {
            if (Overlaps(mesh1, mesh2) == false)
            {
                return RsVector2.Zero;
            }

            RsVector2 MTV = RsVector2.Zero;
            float overlap = float.MaxValue;

            List<RsVector2> perp1 = mesh1.GetNormalizedPerpendicularEdges();
            List<RsVector2> perp2 = mesh2.GetNormalizedPerpendicularEdges();
            
            // Test mesh1
            for (int a = 0; a < perp1.Count; a++)
            {
                RsVector2 axis = perp1[a];
                RsProjection p1 = mesh1.Project(axis);
                RsProjection p2 = mesh2.Project(axis);
                float o = p1.GetOverlap(p2);
                // Comparing absolute values keeps the axis needing the least movement; overlap
                // starts at MaxValue, so the first axis with a finite overlap is taken.
                if (Math.Abs(o) < Math.Abs(overlap))
                {
                    overlap = o;
                    MTV = axis;
                }
            }

            // Test mesh2
            for (int a = 0; a < perp2.Count; a++)
            {
                RsVector2 axis = perp2[a];
                RsProjection p1 = mesh1.Project(axis);
                RsProjection p2 = mesh2.Project(axis);
                float o = p1.GetOverlap(p2);
                if (Math.Abs(o) < Math.Abs(overlap))
                {
                     overlap = o;
                     MTV = axis;
                }
            }

            // Example: mesh1 projecting to [0,10] and mesh2 to [8,20] gives overlap 10 - 8 = 2, so
            // the result is the axis times -2, moving mesh1 toward lower values and away from
            // mesh2.
            MTV.X = MTV.X * overlap;
            MTV.Y = MTV.Y * overlap;
            MTV = -MTV;

            return MTV;
        }

        public RsProjection Project(RsVector2 axis)
        {
            // Fewer than two vertices, including a mesh that was never filled, throws before any
            // projection.
            if (vertices.Count <= 1)
            {
                throw new Exception("Less than 2 vertices. can't compute");
            }

            // Seeding min and max with the first vertex's dot product makes the else-if sound: a
            // later value can't be both below min and above max.
            float min = RsMath.DotProduct(axis, vertices[0]);
            float max = min;

            // Search for min/max project values (the vertex with the max and min distance)
            for (int a = 1; a < vertices.Count; a++)
            {
                float p = RsMath.DotProduct(axis, vertices[a]);
                if (p < min)
                {
                    min = p;
                }
                else if (p > max)
                {
                    max = p;
                }
            }

            return new RsProjection(min, max);
        }

        /// <summary>
        /// Transforms the EdgeVectors to perpendicular vectors (L) for SAT (90+ degree for a CCW winding order)
        /// </summary>
        /// <returns>
        /// The perpendicular edges.
        /// </returns>
        public List<RsVector2> GetNormalizedPerpendicularEdges()
        {
            // A new list is built on each call, with one unit-length normal per edge, so four
            // edges give four axes and Overlaps tests eight.
            List<RsVector2> perp = new List<RsVector2>();
            foreach (RsVector2 edge in edges)
            {
                RsVector2 p = RsMath.GetPerpendicularEdge(edge);
                RsMath.Normalize(ref p);
                perp.Add(p);
            }
            return perp;
        }
    }
}
