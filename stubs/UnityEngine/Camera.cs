// Stand-in for the Unity engine's Camera and CameraClearFlags: plain, holding what the code sets; nothing is drawn.
// Its view is a plain orthographic one: screen points map to world points one to one.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; } = -1;
		/// <summary>Where on the screen the camera draws, from 0 to 1.</summary>
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

		/// <summary>A plain orthographic view: screen points map to world points one to one.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		/// <summary>The ray from the screen point, at the camera's depth, along the camera's forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), transform.forward); }
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}
}
