using UnityEngine;

namespace Model.Help
{
	/// <summary>
	/// Lets the inspector pick a field's value from the keys in a file.
	/// </summary>
	public sealed class DropDownFileAttribute : PropertyAttribute
	{
		public DropDownFileAttribute(string path, bool allowEmpty)
		{
			Path = path;
			AllowEmpty = allowEmpty;
		}

		public string Path { get; private set; }

		public bool AllowEmpty { get; private set; }
	}
}
