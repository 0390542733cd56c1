namespace GameConfig
{
	public class BubblesConfig
	{
		/// <summary>
		/// A bubble's diameter in world units: the distance between neighbours.
		/// </summary>
		public float size;
	}
}
