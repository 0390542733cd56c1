/*
 * Destroys the assigned target object when this object's Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class ClickToDestroy : MonoBehaviour
{
	[SerializeField]
	private GameObject target;

	public void Start()
	{
		Button btn = GetComponent<Button> ();
		btn.onClick.AddListener (OnClick);
	}

	private void OnClick()
	{
		if (target != null)
		{
			Destroy (target);
			// Clearing the reference makes later clicks do nothing.
			target = null;
		}
	}
}
