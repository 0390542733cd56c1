using UnityEngine;

/// <summary>
/// Puts the bubble back on its layer whenever a PerformanceRefreshEvent goes out.
/// </summary>
public class BubblePerformanceManager : MonoBehaviour
{
	[SerializeField]
	private int layer = 10;

	protected void Start()
	{
		GlobalState.EventService.AddEventHandler<PerformanceRefreshEvent>(UpdateLayer);
	}

	protected void OnDestroy()
	{
		GlobalState.EventService.RemoveEventHandler<PerformanceRefreshEvent>(UpdateLayer);
	}

	public virtual void UpdateLayer()
	{
		gameObject.layer = layer;
	}
}
