/*
 * Level modifier kinds; None is the enum's default, zero.
 */
namespace Model
{
	public enum LevelModifierType
	{
		None,
		DisplayRowNumbers
	}
}
