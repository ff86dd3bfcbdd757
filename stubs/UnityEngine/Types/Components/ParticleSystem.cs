// Stand-in for UnityEngine.ParticleSystem: counts emitted particles; nothing is simulated or drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}
