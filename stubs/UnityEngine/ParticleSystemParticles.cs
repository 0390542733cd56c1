// Stand-in for the Unity engine (UnityEngine): a ParticleSystem's live particles, read and written whole.
// Nothing is simulated; particles written with no remaining lifetime are removed, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class ParticleSystem
    {
        readonly List<Particle> m_Particles = new List<Particle>();

        public int particleCount => m_Particles.Count;

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, particles, 0, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++)
                if (particles[i].remainingLifetime > 0f) m_Particles.Add(particles[i]);
        }
    }
}
