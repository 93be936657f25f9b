/*
 * Names the three grass variants used as ground tiles.
 */
namespace NekoRush
{
	public enum GroundTileType
	{
		GRASS_01,
		GRASS_02,
		GRASS_03
	}
}
