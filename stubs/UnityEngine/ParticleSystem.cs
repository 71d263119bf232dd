// Stand-in for Unity's UnityEngine.ParticleSystem: holds a particle list that changes only through SetParticles/Clear.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        Particle[] particles = new Particle[0];

        public float emissionRate { get; set; }

        public bool isPlaying { get; private set; }

        public int particleCount
        {
            get { return particles.Length; }
        }

        public int GetParticles(Particle[] destination)
        {
            int count = Math.Min(destination.Length, particles.Length);
            Array.Copy(particles, destination, count);
            return count;
        }

        public void SetParticles(Particle[] source, int size)
        {
            particles = new Particle[Math.Min(size, source.Length)];
            Array.Copy(source, particles, particles.Length);
        }

        public void Play()
        {
            // Only sets the flag; unlike Unity nothing is ever emitted, whatever emissionRate
            // holds.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
            particles = new Particle[0];
        }

        public struct Particle
        {
            public Vector3 velocity { get; set; }
        }
    }
}
