/*
 * Loads a shader program from an embedded resource when the object is constructed. GetShader
 * rebuilds an orthographic screen-space camera on every call and writes it into the shader before
 * returning the shader, so callers get an up-to-date matrix without other calls.
 */
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
	public enum FullScreenVisualTranstionMode
	{
		NONE,
		FADE,
		FLASH
	}
	public delegate void FullScreenVisualTranstionCallback();

	public class RsShaderFade
	{
		private Sce.PlayStation.Core.Matrix4 matrixProjection;
		private Sce.PlayStation.Core.Matrix4 matrixFinal;
		private Sce.PlayStation.Core.Matrix4 matrixView;
		private RsImageRenderer spriteRenderer;
		
		private ShaderProgram shader = CreateShaderProgram("cg/FullScreenVert.cgx");
		
		public RsShaderFade ()
		{
		}
		
		public ShaderProgram GetShader()
		{
			UpdateCamera ();
			SetMVP ();
			return shader;
		}
		
		public static ShaderProgram CreateShaderProgram (string filename)
		{
			byte[] shaderSource = RsUtilities.GetEmbeddedResource(filename);
			return new ShaderProgram (shaderSource);
		}
		
		public void UpdateCamera ()
		{
			// The projection is rebuilt from the current screen size each time, so a change of
			// screen size takes effect on the next GetShader call.
			matrixProjection = Sce.PlayStation.Core.Matrix4.Ortho (0, RsEngine.Get ().ScreenWidth, 0, RsEngine.Get ().ScreenHeight, 0, 32211); 
			matrixView = Sce.PlayStation.Core.Matrix4.LookAt (new Sce.PlayStation.Core.Vector3 (0, 0, -1), new Sce.PlayStation.Core.Vector3 (0, 0, 0), new Sce.PlayStation.Core.Vector3 (0, -1, 0));
			matrixFinal = matrixView * matrixProjection;
		}
		
		public void SetMVP ()
		{
			// Writes the combined view-projection matrix into uniform slot 0.
			shader.SetUniformValue (0, ref matrixFinal);
		}
	}
}
