using System.Collections.Generic;
using UnityEngine;

namespace UnityCore.VFX
{
	/// <summary>
	/// Lets its mutators edit its particle system's particles each frame, each mutator taking its
	/// own share of them.
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleMutatorListener : MonoBehaviour
	{
		[SerializeField]
		private List<ParticleMutator> mutators = new List<ParticleMutator>();

		private readonly List<ParticleMutator> active = new List<ParticleMutator>();
		private ParticleSystem.Particle[] buffer = new ParticleSystem.Particle[0];
		private ParticleSystem particles;

		private void Awake()
		{
			particles = GetComponent<ParticleSystem>();
		}

		private void OnEnable()
		{
			foreach (var mutator in mutators)
			{
				mutator.AddListener(this);
				OnMutatorChanged(mutator);
			}
		}

		private void OnDisable()
		{
			foreach (var mutator in mutators)
			{
				if (mutator != null)
				{
					mutator.RemoveListener(this);
				}
			}
		}

		/// <summary>
		/// Only enabled mutators on active objects edit the particles.
		/// </summary>
		public void OnMutatorChanged(ParticleMutator mutator)
		{
			active.Remove(mutator);

			if (mutator.isActiveAndEnabled)
			{
				active.Add(mutator);
			}
		}

		private void LateUpdate()
		{
			if (active.Count == 0)
			{
				return;
			}

			if (buffer.Length < particles.particleCount)
			{
				buffer = new ParticleSystem.Particle[particles.particleCount];
			}

			int count = particles.GetParticles(buffer);

			for (int i = 0; i < active.Count; i++)
			{
				active[i].ApplyMutation(count, buffer, active.Count, i);
			}

			particles.SetParticles(buffer, count);
		}
	}
}
