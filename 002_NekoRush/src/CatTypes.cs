/*
 * Names the three cat types as enum values.
 */
namespace NekoRush
{
	public enum CatTypes
	{
		NIBBLES,
		BULLET,
		SCOTTISH
	}
}
