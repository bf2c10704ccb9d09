// Stand-in for the Unity engine: Physics.Raycast as a ray against the BoxColliders of active objects (not Unity's code).
using System;
using System.Linq;

namespace UnityEngine
{
	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

		// The nearest box the ray enters within maxDistance, on a layer in layerMask (a ray starting inside a box misses it).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = default;
			var dir = direction.normalized;
			float best = maxDistance;
			foreach (var box in Engine.Active().OfType<BoxCollider>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
			{
				Vector3 o = box.transform.InverseTransformPoint(origin), d = box.transform.InverseTransformPoint(origin + dir) - o;
				Vector3 lo = box.center - box.size * 0.5f, hi = box.center + box.size * 0.5f;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int a = 0; a < 3; a++)
				{
					float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
					float la = a == 0 ? lo.x : a == 1 ? lo.y : lo.z, ha = a == 0 ? hi.x : a == 1 ? hi.y : hi.z;
					if (Math.Abs(da) < 1e-9f) { if (oa < la || oa > ha) { enter = float.PositiveInfinity; break; } continue; }
					float t1 = (la - oa) / da, t2 = (ha - oa) / da;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter < 0f || enter > exit || enter > best) continue;
				best = enter;
				hitInfo = new RaycastHit { transform = box.transform, point = origin + dir * enter, distance = enter };
			}
			return hitInfo.transform != null;
		}
	}
}
