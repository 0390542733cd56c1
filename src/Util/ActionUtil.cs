using System;

namespace Util
{
	public static class ActionUtil
	{
		/// <summary>
		/// Does nothing for a null action.
		/// </summary>
		public static void Invoke(Action action)
		{
			if (action != null)
			{
				action();
			}
		}
	}
}
