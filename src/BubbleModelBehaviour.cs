using UnityEngine;

/// <summary>
/// A part of a bubble's object that works on its model; subclasses subscribe to the model's
/// events in AddListeners and leave them in RemoveListeners.
/// </summary>
public class BubbleModelBehaviour : MonoBehaviour
{
	private Bubble model;

	public Bubble Model
	{
		get { return model; }
	}

	public void SetModel(Bubble bubble)
	{
		if (model != null)
		{
			RemoveListeners();
		}

		model = bubble;

		if (model != null)
		{
			AddListeners();
		}
	}

	protected virtual void AddListeners()
	{
	}

	protected virtual void RemoveListeners()
	{
	}

	private void OnDestroy()
	{
		SetModel(null);
	}
}
