/// <summary>
/// How a level or round ended.
/// </summary>
public enum LevelResult
{
	Win,
	Lose,
	Quit
}
