namespace Service
{
	/// <summary>
	/// Marks a service that lives as long as the game, shared by every scene.
	/// </summary>
	public interface SharedService
	{
	}
}
