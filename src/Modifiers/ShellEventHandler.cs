using UnityEngine;

namespace Modifiers
{
	/// <summary>
	/// The shell around a bubble; it starts in initialState.
	/// </summary>
	public class ShellEventHandler : MonoBehaviour
	{
		public ShellState initialState;

		[SerializeField]
		private Animator animator;

		private void Start()
		{
			if (animator != null)
			{
				animator.SetBool("Open", initialState == ShellState.Open);
			}
		}
	}
}
