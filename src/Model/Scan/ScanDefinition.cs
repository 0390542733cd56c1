using UnityEngine;

namespace Model.Scan
{
	/**
	 * Defines shape of bubble hit grouping pattern
	 */
	[System.Serializable]
	public sealed class ScanDefinition
	{
		/// <summary>
		/// The name is kept with the hit-group offsets for this pattern.
		/// </summary>
		public string name;
		public Vector2[][] locations;

		public ScanDefinition()
		{

		}
	}
}
