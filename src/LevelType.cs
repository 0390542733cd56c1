/// <summary>
/// Kind of level; it decides the pre-level popup and the scene the level plays in.
/// </summary>
public enum LevelType
{
	Normal
}
