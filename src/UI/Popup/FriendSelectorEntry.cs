/*
 * A friend row that also exposes its serialized selection Toggle for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;
using Social;


namespace UI.Popup
{
	public class FriendSelectorEntry : FriendEntry
	{
		[SerializeField]
		private Toggle toggleSelector;

		public Toggle ToggleSelector
		{
			get { return toggleSelector; }
		}
	}
}
