// Stand-in of Unity's Camera: a fixed 1920x1080 (16:9) screen that draws nothing. Each frame the
// scripts on an enabled camera's object get OnRenderImage(source, targetTexture).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[System.NonSerialized]
		RenderTexture frame;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }

		const int pixelWidth = 1920;
		const int pixelHeight = 1080;

		public float aspect
		{
			get { return pixelWidth / (float)pixelHeight; }
		}

		// The first enabled camera of an active object tagged "MainCamera", else the first camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.objects)
				{
					if (Engine.Alive(go))
					{
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled)
						{
							if (go.tag == "MainCamera")
							{
								return cam;
							}
							first = first ?? cam;
						}
					}
				}
				return first;
			}
		}

		internal RenderTexture Frame
		{
			get { return frame ?? (frame = RenderTexture.GetTemporary(pixelWidth, pixelHeight)); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSize : position.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * halfHeight * aspect, (position.y / pixelHeight * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
