// Stand-in of Unity's Rigidbody: each frame the engine moves the body by its velocity, pulled
// down by gravity, and turns it by its angular velocity (radians per second, at most maxAngularVelocity).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float maxAngularVelocity { get; set; } = 7f;

		internal void Move(float dt)
		{
			velocity += Gravity * dt;
			transform.position += velocity * dt;
			Vector3 spin = angularVelocity.magnitude > maxAngularVelocity ? angularVelocity.normalized * maxAngularVelocity : angularVelocity;
			transform.rotation = Quaternion.Euler(spin * (dt * Mathf.Rad2Deg)) * transform.rotation;
		}
	}
}
