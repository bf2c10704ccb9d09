// Stand-in for the Unity engine: Transform with a parent chain and the world/local maths the game uses (not Unity's code).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => p == null ? localPosition : p.TransformPoint(localPosition);
			set => localPosition = p == null ? value : p.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}
		internal Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get => p;
			set
			{
				if (value == p) return;
				Engine.Hierarchy(gameObject, () =>
				{
					Vector3 wp = position, ws = lossyScale;
					Quaternion wr = rotation;
					p?.children.Remove(this);
					p = value;
					p?.children.Add(this);
					position = wp;
					rotation = wr;
					localScale = p == null ? ws : new Vector3(ws.x / p.lossyScale.x, ws.y / p.lossyScale.y, ws.z / p.lossyScale.z);
				});
			}
		}

		internal Vector3 TransformPoint(Vector3 v)
		{
			v = localPosition + localRotation * Vector3.Scale(localScale, v);
			return p == null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p != null) v = p.InverseTransformPoint(v);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Translate(Vector3 v) => position += rotation * v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Vector3 target) { if (target != position) rotation = Quaternion.LookRotation(target - position, Vector3.up); }

		/// <summary>
		/// Enumerates a snapshot of the children, so reparenting during a foreach does not disturb
		/// it, unlike Unity's enumerator, which reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
