using System;
using UnityEngine;

namespace UnityCore.VFX
{
	/// <summary>
	/// Pulls particles toward this transform on the XY plane, with an optional sideways swirl.
	/// Particles within killDistance are removed.
	/// </summary>
	public sealed class GravityWellParticleMutator : ParticleMutator
	{
		[SerializeField]
		private float strength = 1f;

		[SerializeField]
		private float rotationalStrength = 1f;
		
		[SerializeField]
		private AnimationCurve rotationalStrengthCurve;

		[SerializeField]
		private float killDistance = 0.001f;

		public Action<Vector3> OnParticleDeath = (Vector3 a) => { };

		private Transform attachedTransform;

		public float Strength
		{
			get { return this.strength; }
			set { this.strength = value; }
		}

		public float RotationalStrength
		{
			get { return this.rotationalStrength; }
			set { this.rotationalStrength = value; }
		}
		
		private static readonly Quaternion rotationHelper = Quaternion.Euler(0, 0, 90);
		
		private void Awake()
		{
			this.attachedTransform = this.transform;
		}

		public override void ApplyMutation(int particleCount, ParticleSystem.Particle[] buffer, int channelCount, int targetChannel)
		{
			// Each mutator handles only every channelCount-th particle, starting at targetChannel.
			// This lets several mutators share one buffer.
			if (targetChannel < particleCount)
			{
				var worldWellCenter = this.attachedTransform.position;
				var distance = 0.0f;
				
				for (int i = targetChannel; i < particleCount; i += channelCount)
				{
					// The cast to Vector2 drops z, so depth does not affect distance or pull.
					var direction = (Vector2)(worldWellCenter - buffer[i].position);
					distance = direction.magnitude;

					if (distance > this.killDistance)
					{
						// lifetime is the remaining life, so the ratio falls from 1 toward 0 as
						// the particle ages.
						var lifeRatio = buffer[i].lifetime / buffer[i].startLifetime;
						
						// This might be unnecessary depending on how you use the Particle exposed values.
						// We normalize the data here to be used correctly across the board after we apply it.
						direction /= distance;
						
						// An emitter which has a spiral spawning pattern naturally going inwards may wish to add a
						// rotation to this gravitational calculation.
						if(!Mathf.Approximately(this.rotationalStrength, 0f))
						{
							// Rotating the inward direction 90 degrees about Z gives a tangential
							// push. This is applied to position, not velocity, so it does not
							// build up over frames.
							buffer[i].position += rotationHelper * -(Vector3)(direction) * this.rotationalStrength * this.rotationalStrengthCurve.Evaluate(lifeRatio) * Time.deltaTime;
						}
						// Dividing by lifeRatio makes the pull grow as the particle ages. E.g. at
						// half life the pull is doubled.
						buffer[i].velocity += (Vector3)(direction * Time.deltaTime * this.strength / lifeRatio);
						
					}
					else
					{
						this.OnParticleDeath(buffer[i].position);
						// Setting lifetime to 0 makes the particle system remove this particle.
						buffer[i].lifetime = 0f;
					}
				}
			}
		}
	}
}
