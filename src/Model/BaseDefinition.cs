using System;
using UnityEngine;

namespace Model
{
	/// <summary>
	/// A definition looked up by its Type key (see Util.ScriptableDictionary).
	/// </summary>
	[Serializable]
	public abstract class BaseDefinition<T>
	{
		[SerializeField]
		protected T type;

		public T Type
		{
			get { return type; }
		}
	}
}
