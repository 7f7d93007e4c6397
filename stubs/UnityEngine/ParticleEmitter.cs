// Stand-in of Unity's legacy ParticleEmitter: keeps its settings and counts the particles emitted; draws nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;

		// Nothing is drawn, so particles stay counted.
		public int particleCount { get; private set; }

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
			particleCount++;
		}
	}
}
