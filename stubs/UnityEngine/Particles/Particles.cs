// Unity engine stand-in: legacy (Unity 4) particle emitters and animators hold settings and simulate nothing, so no particle is ever alive unless set.
namespace UnityEngine
{
    public struct Particle
    {
        public Vector3 position;
        public float energy;
    }

    public class ParticleEmitter : Component
    {
        Particle[] held = new Particle[0];

        public bool emit = true;
        public float minSize = 0.1f, maxSize = 0.1f;
        public float minEnergy = 3f, maxEnergy = 3f;
        public float minEmission = 50f, maxEmission = 50f;
        public Vector3 worldVelocity, localVelocity;

        public Particle[] particles { get => (Particle[])held.Clone(); set => held = (Particle[])value.Clone(); }

        public void Emit(int count) {}
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity) {}
        public void ClearParticles() => held = new Particle[0];
    }

    public class ParticleAnimator : Component
    {
        public Vector3 force;
    }
}
