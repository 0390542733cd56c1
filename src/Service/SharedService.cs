namespace Service
{
	/// <summary>
	/// Marks a service shared across scenes.
	/// </summary>
	public interface SharedService
	{
	}
}
