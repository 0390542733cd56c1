namespace Service
{
	/// <summary>
	/// Marks a service that other parts look up through GlobalState.Instance.Services.
	/// </summary>
	public interface SharedService
	{
	}
}
