namespace Util
{
	public static class LocalizedStringHelper
	{
		/// <summary>
		/// A rank as an ordinal: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st.
		/// </summary>
		public static string GetLocalizedOrdinal(long position)
		{
			string suffix = "th";
			if (position % 100 < 11 || position % 100 > 13)
			{
				switch (position % 10)
				{
					case 1:
						suffix = "st";
						break;
					case 2:
						suffix = "nd";
						break;
					case 3:
						suffix = "rd";
						break;
				}
			}
			return position + suffix;
		}
	}
}
