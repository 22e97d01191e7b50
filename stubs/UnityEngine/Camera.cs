// Stand-in for UnityEngine's Camera (perspective, screen to world), Screen (1920 x 1080 landscape)
// and Physics raycasts against BoxCollider bounds (rotation ignored).
namespace UnityEngine
{
	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static ScreenOrientation orientation { get { return ScreenOrientation.LandscapeLeft; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first active, enabled camera on an object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.AllComponents())
				{
					if (c is Camera cam && cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
				}
				return null;
			}
		}

		// Direction in camera space to a screen point at unit depth (z = 1).
		Vector3 ViewDirection(Vector3 screen)
		{
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((screen.x / Screen.width * 2f - 1f) * tanHalf * aspect, (screen.y / Screen.height * 2f - 1f) * tanHalf, 1f);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * ViewDirection(position));
		}

		/// <summary>position.z is the distance in front of the camera along its forward axis.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ViewDirection(position) * position.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		internal float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>World bounds: center and size scaled by lossyScale, about the object's position.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
				Vector3 d = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z));
				return new Bounds(transform.position + c, d);
			}
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active, enabled BoxCollider the ray enters (not one it starts inside, as in Unity).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			bool hit = false;
			foreach (Component c in Engine.AllComponents())
			{
				if (!(c is BoxCollider box) || !box.enabled || !box.gameObject.activeInHierarchy) continue;
				if (!box.bounds.IntersectRay(ray, out float d) || d < 0f || d >= hitInfo.distance) continue;
				hitInfo.distance = d;
				hitInfo.point = ray.GetPoint(d);
				hit = true;
			}
			return hit;
		}
	}
}
