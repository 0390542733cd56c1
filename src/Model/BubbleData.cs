using System;
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
	/// <summary>
	/// One bubble of a puzzle: its type, grid position and modifiers.
	/// </summary>
	[Serializable]
	public class BubbleData
	{
		[Serializable]
		public class ModifierData
		{
			public BubbleModifierType type;
			public string data;
		}

		[SerializeField]
		private BubbleType type;

		[SerializeField]
		private int x;

		[SerializeField]
		private int y;

		public List<ModifierData> modifiers;

		public BubbleType Type
		{
			get { return type; }
			set { type = value; }
		}

		public int X
		{
			get { return x; }
		}

		public int Y
		{
			get { return y; }
		}

		/// <summary>
		/// The bubble's grid cell, by which the level editor keeps its view.
		/// </summary>
		public string Key
		{
			get { return x + "," + y; }
		}

		public BubbleData CloneAt(int x, int y)
		{
			var clone = (BubbleData)MemberwiseClone();
			clone.x = x;
			clone.y = y;
			if (modifiers != null)
			{
				clone.modifiers = modifiers.ConvertAll(m => new ModifierData { type = m.type, data = m.data });
			}
			return clone;
		}
	}
}
