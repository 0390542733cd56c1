using System.Collections.Generic;
using UnityEngine;

namespace UnityCore.VFX
{
	/// <summary>
	/// The base for effects that edit a particle buffer in place, and that report their listener
	/// count to an optional Animator.
	/// </summary>
	public abstract class ParticleMutator : MonoBehaviour
	{
		protected const string ANIMATOR_LISTENER_COUNT = "particleListenerCount";

		[SerializeField]
		protected Animator animatorListener;

		public abstract void ApplyMutation(int particleCount, ParticleSystem.Particle[] buffer, int channelCount, int targetChannel);

		private List<ParticleMutatorListener> listeners = new List<ParticleMutatorListener>();
		
		public void AddListener(ParticleMutatorListener listener)
		{
			// The count is published only when the listener was actually added.
			if (this.listeners.TryAdd(listener))
			{
				DispatchListCountChanged();
			}
		}

		public void RemoveListener(ParticleMutatorListener listener)
		{
			if (this.listeners.Remove(listener))
			{
				DispatchListCountChanged();
			}
		}

		/// <summary>
		/// Enabling and disabling both prune destroyed listeners and notify the rest.
		/// </summary>
		private void OnEnable()
		{
			DispatchOnActive();
		}

		private void OnDisable()
		{
			DispatchOnActive();
		}

		private void DispatchListCountChanged()
		{
			if(this.animatorListener != null)
			{
				this.animatorListener.SetInteger(ANIMATOR_LISTENER_COUNT, this.listeners.Count);
			}
		}

		private void DispatchOnActive()
		{
			var beforeCount = this.listeners.Count;
			
			// We follow a flat object model. Parent is not required to know about its children.
			// This allows different users to take advantage of the reference across layers and
			// use multiple children down the tree independent of their owner in the Hierarchy.
			this.listeners.RemoveAll(listener => listener == null);

			// Pushes the new count only when pruning removed something.
			if (beforeCount != this.listeners.Count)
			{
				DispatchListCountChanged();
			}
			
			foreach (var listener in listeners)
			{
				listener.OnMutatorChanged(this);
			}
		}
	}
}
