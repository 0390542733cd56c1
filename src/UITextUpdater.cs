using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its target's text in a Text each frame.
/// </summary>
public class UITextUpdater : MonoBehaviour
{
	[SerializeField]
	private Text text;

	public object Target { get; set; }

	private void Update()
	{
		if (Target != null)
		{
			text.text = Target.ToString();
		}
	}
}
