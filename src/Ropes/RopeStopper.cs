using UnityEngine;

namespace Ropes
{
	/// <summary>
	/// Marks a bubble that a rope stops at.
	/// </summary>
	public class RopeStopper : MonoBehaviour
	{
	}
}
