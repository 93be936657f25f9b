using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
    /// <summary>
    /// RSShader.cs
    /// Managed shader program class. This defaults to the built in system shader, but, in the future should be expanded
    /// to support more options
    /// </summary>

    public class RsShader
    {
        //Start out using the System default shader
        private ShaderProgram shader = CreateShaderProgram("cg/Sprite.cgx");

        private Matrix4 matrixProjection;
        private Matrix4 matrixFinal;
        private Matrix4 matrixView;

        //A reference to the renderer
        private RsImageRenderer spriteRenderer;

        // a reference to the camera.
        private RsCamera camera;

        // whether to use the camera
        public bool CameraEnabled { get; set; }

        //Constructor
        public RsShader(RsImageRenderer renderer, RsCamera inCamera)
        {
            camera = inCamera;

            spriteRenderer = renderer;
            // Slot 0 is the index later used by SetMVP for the combined matrix.
            shader.SetUniformBinding(0, "u_WorldMatrix");

            // Maps screen pixels with origin at the top left once combined with the flipped up
            // vector below.
            matrixProjection = Matrix4.Ortho(0.0f, renderer.Context.Screen.Width, 0.0f, renderer.Context.Screen.Height, 0.0f, 32211.0f);
            matrixView = Matrix4.LookAt(new Vector3(0.0f, 0.0f, -1.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, -1.0f, 0.0f));
            // The view is applied before the projection, and SetMVP uploads the product.
            matrixFinal = matrixView * matrixProjection;
        }

        public void UpdateCamera()
        {
            if (CameraEnabled)
            {
                // Dividing by Zoom shrinks the visible area, so a Zoom of 2 shows half the width;
                // Zoom must not be 0.
                matrixProjection = Matrix4.Ortho(0.0f, spriteRenderer.Context.Screen.Width  / camera.Zoom, 0.0f, spriteRenderer.Context.Screen.Height  / camera.Zoom, 0.0f, 32211.0f);

				// Converts the camera position into the view offset relative to the screen centre
				// scaled by zoom; for width 960 and Zoom 1, X 480 gives 0.
				var scrollX = (camera.X - ( spriteRenderer.Context.Screen.Width / 2 ) * ( 1.0f / camera.Zoom ) ) / (spriteRenderer.Context.Screen.Width  / 2 * (1.0f / camera.Zoom));
				var scrollY = (camera.Y - ( spriteRenderer.Context.Screen.Height / 2 ) * ( 1.0f / camera.Zoom ) ) / (spriteRenderer.Context.Screen.Height  / 2 * (1.0f / camera.Zoom));

                matrixView = Matrix4.LookAt(new Vector3(scrollX, scrollY, -1.0f), new Vector3(scrollX, scrollY, 0.0f), new Vector3(0.0f, -1.0f, 0.0f));

                if (camera.IsShaking)
                {
                    Vector3 shakeRot = new Vector3(camera.ShakeRotX, camera.ShakeRotY, 0.0f);

                    Matrix4 rotationMatrix;
					Matrix4.RotationXzy(ref shakeRot, out rotationMatrix);

                    // The shake rotation is multiplied last, after view and projection.
                    matrixFinal = matrixView * matrixProjection * rotationMatrix;
                }
                else
                {
                    matrixFinal = matrixView * matrixProjection;
                }
            }
            else
            {
                // Without the camera, the same fixed screen mapping as the constructor is rebuilt
                // every call.
                matrixProjection = Matrix4.Ortho(0.0f, spriteRenderer.Context.Screen.Width, 0.0f, spriteRenderer.Context.Screen.Height, 0.0f, 32211.0f);
                matrixView = Matrix4.LookAt(new Vector3(0.0f, 0.0f, -1.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, -1.0f, 0.0f));
                matrixFinal = matrixView * matrixProjection;
            }
        }

        public void SetMVP()
        {
            // Must be called after UpdateCamera so the latest matrix is uploaded.
            shader.SetUniformValue(0, ref matrixFinal);
        }

        public ShaderProgram GetShader()
        {
            return shader;
        }

        /// <summary>
        /// Creates a shader loading shader source in a CGX file
        /// Note that CGX is much easier to read and maintain as opposed to using the CG Toolkit
        /// And loading in the compiled CG Toolkit generated GXP source.
        /// This method loads the source as a stream from memory, therefore embbedding and
        /// obfuscating the code.
        /// </summary>
        /// <returns>The shader program.</returns>
        /// <param name="filename">Filename.</param>
        public static ShaderProgram CreateShaderProgram(string filename)
        {
            // Throws FileNotFoundException if the resource is not embedded.
            byte[] shaderSource = RsUtilities.GetEmbeddedResource(filename);
            return new ShaderProgram(shaderSource);
        }
    }
}
