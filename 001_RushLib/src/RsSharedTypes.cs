/*
 * Delegates and small value types shared across the library. RsUVSet holds a pair of corner
 * texture coordinates, RsFrame pairs such a set with a duration, and the internal structs describe
 * per-sprite batching keys and the vertex layout.
 */
namespace RushLib
{
	public delegate void RSGUIElementCallback();
	
	public delegate void RsListMenuCallback();
	
	public delegate void RsTweenCallback();
	
	public delegate RsTile TileCreationInjection();
	
	public enum RsCameraFollowType
	{
		ABSOLUTE,
		ABSOLUTE_X_ONLY,
		ABSOLUTE_Y_ONLY,
		LINEAR,
		LINEAR_X_ONLY,
		LINEAR_Y_ONLY,
	}
	
	public struct RsUVSet
	{
		public float TopX;
		public float TopY;
		public float BottomX;
		public float BottomY;
	}
	
	public struct RsFrame
	{
		public RsUVSet UV;
		public int Duration;
	}
	
	public struct RsTileDefinition
	{
		public string name;
		public bool Collidable;
		public RsAnimation tileDefinition;
	}
	
	internal struct SpriteOffsetTextureCameraTriplet
	{
		public int Marker;
		public string Texture;
		public bool CameraEnabled;
		public bool UsesDepth;
	}
	
	internal struct SpriteVertex
	{
		/// <summary>
		/// Each vertex carries a position, a texture coordinate and a colour.
		/// </summary>
		public Sce.PlayStation.Core.Vector4 Pos;
		public Sce.PlayStation.Core.Vector2 UV;
		public Sce.PlayStation.Core.Vector4 Color;
	}
}
