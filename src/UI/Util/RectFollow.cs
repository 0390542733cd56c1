namespace UI.Util
{
	/// <summary>
	/// Follows a rect on the canvas; Usage tells which part of a level the follow is for.
	/// </summary>
	public class RectFollow : UnityEngine.MonoBehaviour
	{
		public enum Usage
		{
			START,
			END
		}
	}
}
