// Stand-in for Unity's built-in components: they hold the values the game sets (nothing is rendered, played or simulated).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material[] m_Materials;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material
		{
			// Returns the shared material itself and makes a blank one when there is none; Unity's
			// material and materials give each renderer its own copy on first use, so here a
			// change shows on every renderer that shares it.
			get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get { return m_Materials ?? new[] { material }; }
			set { m_Materials = value; if (value != null && value.Length > 0) sharedMaterial = value[0]; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { if (index >= positions.Length) Array.Resize(ref positions, index + 1); positions[index] = position; }
	}
	public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } } }
	public class LODGroup : Component { public bool enabled = true; public int forcedLOD = -1; public void ForceLOD(int index) { forcedLOD = index; } }
	public class ParticleSystem : Component
	{
		public float emissionRate = 10, startSize = 1;
		public bool isPlaying = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class Rigidbody : Component { public Vector3 velocity; public Quaternion rotation = Quaternion.identity; public bool freezeRotation, isKinematic, useGravity = true; }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class MeshCollider : Collider { public bool convex; public Mesh sharedMesh; }
	public class CharacterController : Collider { }

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
	}

	// ray and sphere queries against the world boxes of enabled colliders; no simulation
	public sealed class Physics
	{
		public static List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (RaycastHit hit in RaycastAll(origin, direction, maxDistance))
				if (!any || hit.distance <= hitInfo.distance) { hitInfo = hit; any = true; }
			return any;
		}

		/// <summary>
		/// Only box and sphere colliders are tested, each as a box, so a sphere is hit at the
		/// corners of its cube; a ray that starts inside a box hits it at distance 0 with a zero
		/// normal, where Unity skips colliders the ray starts in.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				Vector3 center, half;
				Box(c, out center, out half);
				Quaternion inv = Quaternion.Inverse(c.transform.rotation);
				Vector3 o = inv * (origin - c.transform.TransformPoint(center)), d = inv * direction.normalized;
				float tmin = 0, tmax = maxDistance;
				int axis = -1; float sign = 0;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-8f) { if (Mathf.Abs(o[i]) > half[i]) miss = true; continue; }
					float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
					float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
					if (near > tmin) { tmin = near; axis = i; sign = -Mathf.Sign(d[i]); }
					tmax = Mathf.Min(tmax, far);
					if (tmin > tmax) miss = true;
				}
				if (miss) continue;
				Vector3 n = Vector3.zero;
				if (axis >= 0) n[axis] = sign;
				hits.Add(new RaycastHit { m_Collider = c, distance = tmin, point = origin + direction.normalized * tmin, normal = c.transform.rotation * n });
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Vector3 center, half;
				Box(c, out center, out half);
				Vector3 p = Quaternion.Inverse(c.transform.rotation) * (position - c.transform.TransformPoint(center));
				Vector3 q = new Vector3(Mathf.Clamp(p.x, -half.x, half.x), Mathf.Clamp(p.y, -half.y, half.y), Mathf.Clamp(p.z, -half.z, half.z));
				if ((p - q).magnitude <= radius) found.Add(c);
			}
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2)); }

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && (c is BoxCollider || c is SphereCollider)) yield return (Collider)c;
		}

		static void Box(Collider c, out Vector3 center, out Vector3 half)
		{
			Vector3 s = c.transform.lossyScale;
			s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			BoxCollider b = c as BoxCollider;
			SphereCollider sp = c as SphereCollider;
			center = b != null ? b.center : sp.center;
			half = b != null ? Vector3.Scale(b.size, s) / 2 : Vector3.one * sp.radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public RenderTexture targetTexture;
		float m_Aspect = -1;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)pixelWidth / pixelHeight; } set { m_Aspect = value; } }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public static Camera main
		{
			get
			{
				GameObject go = Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = local.z == 0 ? 1e-5f : local.z;
			return new Vector3(0.5f + local.x * f / aspect / z * 0.5f, 0.5f + local.y * f / z * 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float f = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3((position.x - 0.5f) * 2 * f * aspect * position.z, (position.y - 0.5f) * 2 * f * position.z, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; public Flare flare; }
	public class Skybox : Behaviour { public Material material; }
	public class AudioListener : Behaviour { }
	public class Canvas : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }

	// holds what the game sets; Play marks it playing until the clip's length has passed
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		float startedAt = -1;
		float m_Time;
		/// <summary>
		/// A looping source counts as playing even without a clip, and playback time runs at real
		/// time whatever the pitch; Unity plays nothing without a clip and advances playback with
		/// the pitch.
		/// </summary>
		public bool isPlaying { get { return startedAt >= 0 && (loop || clip != null && Time.realtimeSinceStartup - startedAt < clip.length); } }
		public float time { get { return isPlaying ? Time.realtimeSinceStartup - startedAt : m_Time; } set { m_Time = value; if (startedAt >= 0) startedAt = Time.realtimeSinceStartup - value; } }
		public void Play() { startedAt = Time.realtimeSinceStartup - m_Time; m_Time = 0; }
		public void Stop() { startedAt = -1; m_Time = 0; }
		public void Pause() { m_Time = time; startedAt = -1; }
		public void UnPause() { if (m_Time > 0) Play(); }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		public bool IsName(string name) { return m_Name == name || m_Name != null && m_Name.EndsWith("." + name); }
	}

	// remembers the state played
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public string state;
		public float normalizedTime;
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; this.normalizedTime = normalizedTime; }
		public void StopPlayback() { }
		public void ForceStateNormalizedTime(float normalizedTime) { this.normalizedTime = normalizedTime; }
		/// <summary>
		/// Reports the last state played for every layer; normalizedTime and speed never advance
		/// it, unlike Unity, which moves the state on every frame.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = state }; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, LeftShift = 304, LeftControl = 306
	}
}
