namespace Service
{
	/// <summary>
	/// Marks the service that looks after the game's performance.
	/// </summary>
	public interface PerformanceService
	{
	}
}
