/*
 * Holds inspector-assigned references to a horizontal layout group, a scroll rect and a list of
 * button images for a settings scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingsScroll : MonoBehaviour{

	[SerializeField] private HorizontalLayoutGroup layoutGroup;
	[SerializeField] private ScrollRect scrollRect;
	[SerializeField] private List<Image> buttons = new List<Image>();

	public void AdjustElementsOnScroll(Vector2 currentPos){
	
	}
}
