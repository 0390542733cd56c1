/// <summary>
/// Called once a frame by the UpdateService while registered in its Updates.
/// </summary>
public interface UpdateReceiver
{
	void OnUpdate();
}
