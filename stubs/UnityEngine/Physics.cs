// Stand-in for Unity's physics and camera (UnityEngine): Collider/BoxCollider raycasts, 2D colliders, Physics2D overlap, LayerMask, Camera, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain Collider never hits in this stub, unlike Unity, where every collider type
		/// answers Raycast for its own shape.
		/// </summary>
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// ray against the box in its local space (the affine map keeps the ray parameter); a start inside hits at 0
		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			if (!enabled || !gameObject.activeInHierarchy) return false;
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { center.x, center.y, center.z }, ss = { size.x, size.y, size.z };
			double tmin = 0, tmax = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				double lo = cs[i] - Math.Abs(ss[i]) / 2, hi = cs[i] + Math.Abs(ss[i]) / 2;
				if (Math.Abs(ds[i]) < 1e-9)
				{
					if (os[i] < lo || os[i] > hi) return false;
					continue;
				}
				double t1 = (lo - os[i]) / ds[i], t2 = (hi - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			hitInfo.distance = (float)tmin;
			hitInfo.point = ray.GetPoint((float)tmin);
			hitInfo.collider = this;
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual bool Overlaps(Vector2 c, float r) { return false; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Overlaps(Vector2 c, float r)
		{
			Vector3 s = transform.lossyScale;
			float wr = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return Vector2.Distance(transform.TransformPoint(offset), c) < wr + r;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		// the box's corners through the transform make a parallelogram; circle against that convex shape
		internal override bool Overlaps(Vector2 c, float r)
		{
			Vector2 h = size / 2;
			Vector2[] p = {
				transform.TransformPoint(offset + new Vector2(-h.x, -h.y)), transform.TransformPoint(offset + new Vector2(h.x, -h.y)),
				transform.TransformPoint(offset + new Vector2(h.x, h.y)), transform.TransformPoint(offset + new Vector2(-h.x, h.y)) };
			bool inside = true;
			float sign = 0f, best = float.MaxValue;
			for (int i = 0; i < 4; i++)
			{
				Vector2 a = p[i], b = p[(i + 1) % 4], e = b - a, ac = c - a;
				float cross = e.x * ac.y - e.y * ac.x;
				if (cross != 0f) { if (sign == 0f) sign = Math.Sign(cross); else if (Math.Sign(cross) != sign) inside = false; }
				float len2 = e.x * e.x + e.y * e.y;
				float t = len2 > 0f ? Mathf.Clamp01((ac.x * e.x + ac.y * e.y) / len2) : 0f;
				best = Math.Min(best, Vector2.Distance(a + e * t, c));
			}
			return inside || best < r;
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Collider2D c in Engine.colliders2D.ToArray())
				if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius))
					hits.Add(c);
			return hits.ToArray();
		}
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names are a fixed table in this stub, unlike Unity, which reads them from the
		/// project's layer settings.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "DotsCollision" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
	}

	// Orthographic camera looking down +z; Screen pixels map to world units at Screen.height / (2 * orthographicSize).
	public class Camera : Behaviour
	{
		static Camera fallback;
		public float orthographicSize = 6.4f;

		/// <summary>
		/// This stub takes the first enabled, active camera whatever its tag, and otherwise returns
		/// a hidden fallback camera. Unity looks for one tagged MainCamera and gives null when
		/// there is none.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.cameras) if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) return c;
				if (fallback == null) fallback = new Camera { gameObject = new GameObject("Main Camera", false) };
				return fallback;
			}
		}

		float Ppu { get { return Screen.height / (2f * orthographicSize); } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((p.x - Screen.width / 2f) / Ppu, (p.y - Screen.height / 2f) / Ppu, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(l.x * Ppu + Screen.width / 2f, l.y * Ppu + Screen.height / 2f, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * Vector3.forward);
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 720 by 1280 in this stub, unlike Unity, which reports the
		/// real display.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
