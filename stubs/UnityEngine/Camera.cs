// Stand-in for the Unity engine: a perspective camera (rays through screen points and back) and
// the audio listener. Nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		/// <summary>An orthographic camera looks straight ahead through a view 10 units high.</summary>
		public bool orthographic;
		const float orthographicSize = 5f;

		/// <summary>The enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main { get { return Player.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		/// <summary>The front enabled camera.</summary>
		public static Camera[] allCameras { get { return Player.Live<Camera>().ToArray(); } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		float tanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 offset = new Vector3((2f * position.x / Screen.width - 1f) * orthographicSize * aspect, (2f * position.y / Screen.height - 1f) * orthographicSize, nearClipPlane);
				return new Ray(transform.position + transform.rotation * offset, transform.forward);
			}
			float x = (2f * position.x / Screen.width - 1f) * tanHalf * aspect;
			float y = (2f * position.y / Screen.height - 1f) * tanHalf;
			Vector3 dir = transform.rotation * new Vector3(x, y, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		/// <summary>Pixels, with z the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic)
				return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
					(local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
			return new Vector3((local.x / (local.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width,
				(local.y / (local.z * tanHalf) + 1f) * 0.5f * Screen.height, local.z);
		}

		/// <summary>The world point at depth z in front of the camera, under the screen point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (2f * position.x / Screen.width - 1f) * (orthographic ? orthographicSize * aspect : tanHalf * aspect * position.z);
			float y = (2f * position.y / Screen.height - 1f) * (orthographic ? orthographicSize : tanHalf * position.z);
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}
	}

	public sealed class AudioListener : Behaviour { }
}
