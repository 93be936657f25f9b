/*
 * Enumerates the nine states a continuous level segment can take.
 */
namespace NekoRush
{
	public enum ContinuousLevelSegmentState
	{
		EMPTY,
		EMPTY_WITH_CAT,
		EMPTY_WITH_ENEMY,
		EMPTY_2XLENGTH,
		GARBAGE_CANS,
		MODERN_HOUSE_1,
		MODERN_HOUSE_2,
		MODERN_HOUSE_3,
		POOL
	}
}
