/*
 * Config's fbData section, holding the single string FB_URL.
 */
namespace GameConfig
{
	public class FBDataConfig
	{
		public string FB_URL;
	}
}
