/*
 * Collects visible images each frame, grouped by texture and split into camera and screen sets,
 * then packs them into one shared vertex and index buffer and issues one draw per texture group.
 * Images enter through AddImage during the scene's render pass. Render must run after all of them,
 * because it builds the quads, draws camera groups before screen groups, presents the frame and
 * then empties every group and counter. Nothing is kept between frames, so each image has to be
 * added again every frame.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;

namespace RushLib
{
    public class RsImageRenderer
    {

        #region constants

        /// <summary>
        /// Each sprite is one quad of four vertices and six indices, so 4096 sprites fix the other
        /// limits at 16384 vertices and 24576 indices; more sprites than that in one frame do not
        /// fit the arrays.
        /// </summary>
        const int MAX_SPRITES = 4096;

        /// <summary>
        /// The float totals below follow from 16384 vertices: 3 position floats give 49152, 4 color
        /// floats give 65536 and 2 UV floats give 32768.
        /// </summary>
        const int MAX_VERTICES = 16384;
        const int MAX_VERTEX_FLOATS = 49152;

        const int MAX_INDICIES = 24576; // 1.5 times max vertices

        const int MAX_COLOR_FLOATS = 65536;

        const int MAX_UV_FLOATS = 32768;

        #endregion

        // Render Related
        public GraphicsContext Context;
        /// <summary>
        /// Built with this renderer and the camera; Render toggles its camera flag between groups.
        /// </summary>
        private RsShader shader;
        /// <summary>
        /// One buffer reused every frame, sized to the vertex and index limits.
        /// </summary>
        private VertexBuffer currentBuffer;
        private Texture2D texture;
        #region Image Organization Data

        // Texture name mapped to the images drawn with it
        Dictionary<string, List<RsImage>> images = new Dictionary<string, List<RsImage>>();
        /// <summary>
        /// Screen images, those not using the camera, keyed by texture in the same way as images.
        /// </summary>
        Dictionary<string, List<RsImage>> UIImages = new Dictionary<string, List<RsImage>>();

        #endregion

        #region Current Buffer Data
        /// <summary>
        /// Six entries per sprite, written in sprite order; only the first indexCounter entries are
        /// meaningful in a frame.
        /// </summary>
        ushort[] indicies = new ushort[MAX_INDICIES];

        SpriteVertex[] spriteData = new SpriteVertex[MAX_VERTICES];

        /// <summary>
        /// One entry per texture group in draw order; each Marker is the running index count at the
        /// end of its group, so consecutive markers bound each draw.
        /// </summary>
        List<SpriteOffsetTextureCameraTriplet> drawOffsets = new List<SpriteOffsetTextureCameraTriplet>();

        /// <summary>
        /// Advances by three per vertex, once each for X, Y and Z, so vertexCounter / 3 is the
        /// number of vertices written this frame.
        /// </summary>
        int vertexCounter = 0;
        int indexCounter = 0;

        /// <summary>
        /// Next free slot in spriteData; reset at the start of Render and again by Clear.
        /// </summary>
        int currentSpriteVertex = 0;

        #endregion

        bool hasInited = false;

        public RsImageRenderer(RsCamera camera)
        {

            Context = new GraphicsContext();

            // The vertex layout matches SpriteVertex as filled in Render: a four-float position, a
            // two-float UV and a four-float color.
            currentBuffer = new VertexBuffer(MAX_VERTICES, MAX_INDICIES, new VertexFormat[] { VertexFormat.Float4, VertexFormat.Float2, VertexFormat.Float4 });

            shader = new RsShader(this, camera);

            // Offsets the camera by half the screen; on a 960 by 544 screen that adds 480 to X and
            // 272 to Y.
            camera.X = camera.X + Context.Screen.Width / 2;
            camera.Y = camera.Y + Context.Screen.Height / 2;

            Context.Enable(EnableMode.DepthTest);
            Context.Enable(EnableMode.Blend);
            // One and OneMinusSrcAlpha give result = source + destination * (1 - source alpha),
            // the premultiplied-alpha blend, for color and alpha alike.
            Context.SetBlendFunc(BlendFuncMode.Add, BlendFuncFactor.One, BlendFuncFactor.OneMinusSrcAlpha);
            Context.SetBlendFuncAlpha(BlendFuncMode.Add, BlendFuncFactor.One, BlendFuncFactor.OneMinusSrcAlpha);

        }

        /// <summary>
        /// Queues an image for this frame under its texture name; images with no TextureName are
        /// dropped and never drawn.
        /// </summary>
        public void AddImage(RsImage sprite)
        {

            if (sprite.UsesCamera)
            {

                // Camera images are forced to a depth of at least 1, which changes the image's own
                // ZDepth field; 0.5 becomes 1 and 7 stays 7.
                if (sprite.ZDepth < 1)
                    sprite.ZDepth = 1;

                if (sprite.TextureName != null)
                {

                    // The first image with a texture creates its group, so every stored list has
                    // at least one entry, which Render relies on when it reads sl[0].
                    if (images.ContainsKey(sprite.TextureName))
                    {
                        List<RsImage> currentList = images[sprite.TextureName];

                        currentList.Add(sprite);
                    }
                    else
                    {
                        List<RsImage> newList = new List<RsImage>();
                        newList.Add(sprite);
                        images.Add(sprite.TextureName, newList);

                    }



                }

            }
            else
            {

                // Screen images are held to at most 1, so the two sets meet only at depth 1; 5
                // becomes 1.
                if (sprite.ZDepth > 1)
                    sprite.ZDepth = 1;

                if (sprite.TextureName != null)
                {

                    if (UIImages.ContainsKey(sprite.TextureName))
                    {
                        List<RsImage> currentList = UIImages[sprite.TextureName];

                        currentList.Add(sprite);
                    }
                    else
                    {
                        List<RsImage> newList = new List<RsImage>();
                        newList.Add(sprite);
                        UIImages.Add(sprite.TextureName, newList);

                    }



                }

            }


        }

        /// <summary>
        /// Builds all quads, uploads them, draws each texture group and presents; it then resets
        /// the queues, so AddImage must run again before the next call.
        /// </summary>
        public void Render()
        {

            currentSpriteVertex = 0;

            // Camera groups are packed first, so their draws precede every screen group and the
            // camera state changes at most once per frame.
            foreach (List<RsImage> sl in images.Values)
            {

                // Each quad is written top-left, bottom-left, bottom-right, top-right, with UVs
                // taken from the matching corners of the image's UV set.
                foreach (RsImage currentSprite in sl)
                {
                    // Positions, depth included, are truncated to whole numbers by the int casts;
                    // 12.7 becomes 12 and -0.5 becomes 0.
                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.TopLeft.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.TopLeft.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.TopLeft.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.TopX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.TopY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.BottomLeft.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.BottomLeft.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.BottomLeft.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.TopX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.BottomY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.BottomRight.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.BottomRight.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.BottomRight.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.BottomX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.BottomY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.TopRight.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.TopRight.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.TopRight.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.BottomX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.TopY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    // vertexCounter / 3 is now four past this quad's first vertex, so the six
                    // indices form triangles top-left, bottom-left, top-right and top-right,
                    // bottom-left, bottom-right; for the first sprite 12 / 3 = 4 gives 0, 1, 3, 3,
                    // 1, 2.
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 4);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 3);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 1);

                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 1);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 3);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 2);
                }
            // Closes the group and flags it for the camera: Marker records the index count reached
            // so far, so this group's draw spans from the previous marker to here.
            SpriteOffsetTextureCameraTriplet s1;
            s1.Texture = sl[0].TextureName;
            s1.Marker = indexCounter;
            s1.CameraEnabled = true;
            s1.UsesDepth = true;
            drawOffsets.Add(s1);

            }

            foreach (List<RsImage> sl in UIImages.Values)
            {
                texture = RsEngine.Get().TextureManager.LoadTexture(sl[0].TextureName);

                // Same packing as the camera loop, continuing in the same arrays after the last
                // camera quad.
                foreach (RsImage currentSprite in sl)
                {
                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.TopLeft.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.TopLeft.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.TopLeft.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.TopX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.TopY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.BottomLeft.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.BottomLeft.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.BottomLeft.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.TopX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.BottomY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.BottomRight.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.BottomRight.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.BottomRight.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.BottomX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.BottomY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    spriteData[currentSpriteVertex].Pos.X = (int)currentSprite.QuadData.TopRight.X;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Y = (int)currentSprite.QuadData.TopRight.Y;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.Z = (int)currentSprite.QuadData.TopRight.Z;
                    vertexCounter += 1;
                    spriteData[currentSpriteVertex].Pos.W = 1.0f;
                    spriteData[currentSpriteVertex].UV.X = currentSprite.UV.BottomX;
                    spriteData[currentSpriteVertex].UV.Y = currentSprite.UV.TopY;
                    spriteData[currentSpriteVertex].Color.R = currentSprite.Color.R;
                    spriteData[currentSpriteVertex].Color.G = currentSprite.Color.G;
                    spriteData[currentSpriteVertex].Color.B = currentSprite.Color.B;
                    spriteData[currentSpriteVertex].Color.A = currentSprite.Color.A;

                    currentSpriteVertex++;

                    // Indices keep counting from the shared vertexCounter, so screen quads index
                    // past every camera quad; with 3 camera sprites the first screen quad uses 12,
                    // 13, 15, 15, 13, 14.
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 4);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 3);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 1);

                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 1);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 3);
                    indicies[indexCounter++] = (ushort)(((vertexCounter) / 3) - 2);
                }
            // Screen groups close the same way but are marked camera-off, which switches the
            // shader in the draw loop below.
            SpriteOffsetTextureCameraTriplet s1;
            s1.Texture = sl[0].TextureName;
            s1.Marker = indexCounter;
            s1.CameraEnabled = false;
            s1.UsesDepth = true;
            drawOffsets.Add(s1);

            }

            // The screen is cleared with the color from the engine's render settings before any
            // group is drawn.
            RsColor c = RsEngine.Get().RenderSettings.ClearScreenColor;
            Context.SetClearColor(c.R, c.G, c.B, c.A);
            Context.Clear();
            Context.SetShaderProgram(shader.GetShader());

            // The shader starts each frame in camera mode, matching the camera groups that come
            // first.
            shader.CameraEnabled = true;
            shader.UpdateCamera();
            shader.SetMVP();

            // Both whole arrays are uploaded, including slots past this frame's last sprite; the
            // draw ranges below only reach the entries written this frame.
            currentBuffer.SetVertices(spriteData);
            currentBuffer.SetIndices(indicies);
            Context.SetVertexBuffer(0, currentBuffer);

            for (int i = 0; i < drawOffsets.Count; i++)
            {

                SpriteOffsetTextureCameraTriplet current = drawOffsets[i];
                int offset, count;

                // Draw range from markers: with markers 12 and 30, the first group draws 12
                // indices from 0 and the second draws 18 from 12.
                if (i > 0)
                {
                    offset = drawOffsets[i - 1].Marker;
                    count = current.Marker - drawOffsets[i - 1].Marker;
                }
                else
                {
                    offset = 0;
                    count = current.Marker;
                }


                // The camera uniforms are recomputed only when the flag changes between groups,
                // which given the packing order happens at most once per frame.
                if (shader.CameraEnabled != current.CameraEnabled)
                {
                    shader.CameraEnabled = current.CameraEnabled;
                    shader.UpdateCamera();
                    shader.SetMVP();
                }

                // Each group binds its texture by name through the texture manager before drawing
                // its index range.
                Context.SetTexture(0, RsEngine.Get().TextureManager.LoadTexture(current.Texture));

                Context.DrawArrays(DrawMode.Triangles, offset, count);

            }

            Context.SwapBuffers();

            // Clear empties both queues and zeroes the counters; drawOffsets is emptied separately
            // right after, so the next frame's markers start again from zero.
            Clear();


            drawOffsets.Clear();

        }

        /// <summary>
        /// Resets per-frame state; images queued after this call belong to the next Render.
        /// </summary>
        private void Clear()
        {
            images.Clear();
            UIImages.Clear();
            currentSpriteVertex = 0;
            vertexCounter = 0;
            indexCounter = 0;
        }

    }

}
