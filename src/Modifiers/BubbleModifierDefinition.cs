using System;
using Model;
using UnityEngine;

namespace Modifiers
{
	/// <summary>
	/// One modifier choice: its type and the data it is given.
	/// </summary>
	[Serializable]
	public class BubbleModifierDefinition : BaseDefinition<BubbleModifierType>
	{
		[SerializeField]
		private string data;

		public string Data
		{
			get { return data; }
		}
	}
}
