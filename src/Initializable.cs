/// <summary>
/// Takes part in staged initialization run by the InitializerService.
/// </summary>
public interface Initializable
{
	void PreInitialize();

	void Initialize();

	void PostInitialize();
}
