// Stand-in of Unity's LineRenderer: keeps its points and colour gradient and draws nothing.
namespace UnityEngine
{
	/// <summary>
	/// Points live only in an array that numPositions resizes; SetPositions and GetPositions copy
	/// as many points as both arrays hold.
	/// </summary>
	public class LineRenderer : Renderer
	{
		[SerializeField]
		Vector3[] positions = new Vector3[0];

		public Gradient colorGradient;

		public int numPositions
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetVertexCount(int count)
		{
			numPositions = count;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}

		public void SetPositions(Vector3[] newPositions)
		{
			System.Array.Copy(newPositions, positions, System.Math.Min(newPositions.Length, positions.Length));
		}

		public int GetPositions(Vector3[] result)
		{
			int count = System.Math.Min(result.Length, positions.Length);
			System.Array.Copy(positions, result, count);
			return count;
		}
	}
}
