using Newtonsoft.Json;

namespace Model
{
	/// <summary>
	/// A level's data, read from its level data file ("Level_&lt;number&gt;").
	/// </summary>
	public class LevelData
	{
		public string GUID;
		public bool IsHardLevel;

		public static LevelData FromJSON(int levelNumber, string json)
		{
			return JsonConvert.DeserializeObject<LevelData>(json);
		}
	}
}
