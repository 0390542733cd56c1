namespace GameConfig
{
	public class PurchasablesConfig
	{
		/// <summary>
		/// The most hearts the player can hold from gifts.
		/// </summary>
		public int maxHearts;
	}
}
