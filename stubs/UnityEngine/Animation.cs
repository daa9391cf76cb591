// Stand-in for the Unity engine: animation. Animator holds its parameters; AnimationCurve evaluates
// its keys as Unity does (cubic Hermite between keys, clamped outside them).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
	}

	public class AnimationCurve
	{
		readonly List<Keyframe> m_keys = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { foreach (var k in keys) Insert(k); }

		int Insert(Keyframe key)
		{
			int i = 0;
			while (i < m_keys.Count && m_keys[i].time < key.time) i++;
			if (i < m_keys.Count && m_keys[i].time == key.time) return -1;
			m_keys.Insert(i, key);
			return i;
		}

		/// <summary>Adds a key with smooth tangents (and smooths its neighbours'); -1 when a key already sits at that time.</summary>
		public int AddKey(float time, float value)
		{
			int index = Insert(new Keyframe(time, value));
			if (index < 0) return -1;
			for (int i = System.Math.Max(0, index - 1); i <= System.Math.Min(m_keys.Count - 1, index + 1); i++) Smooth(i);
			return index;
		}

		void Smooth(int i)
		{
			var k = m_keys[i];
			float slope = 0f;
			if (i > 0 && i < m_keys.Count - 1)
			{
				Keyframe a = m_keys[i - 1], b = m_keys[i + 1];
				float dx1 = k.time - a.time, dx2 = b.time - k.time;
				slope = ((k.value - a.value) / dx1 * dx2 + (b.value - k.value) / dx2 * dx1) / (dx1 + dx2);
			}
			else if (m_keys.Count > 1)
			{
				Keyframe a = m_keys[i == 0 ? 0 : i - 1], b = m_keys[i == 0 ? 1 : i];
				slope = (b.value - a.value) / (b.time - a.time);
			}
			k.inTangent = k.outTangent = slope;
			m_keys[i] = k;
		}

		public float Evaluate(float time)
		{
			if (m_keys.Count == 0) return 0f;
			if (time <= m_keys[0].time) return m_keys[0].value;
			if (time >= m_keys[m_keys.Count - 1].time) return m_keys[m_keys.Count - 1].value;
			int i = 1;
			while (m_keys[i].time < time) i++;
			Keyframe k0 = m_keys[i - 1], k1 = m_keys[i];
			float dt = k1.time - k0.time, t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * dt * k0.outTangent + (t3 - t2) * dt * k1.inTangent + (-2f * t3 + 3f * t2) * k1.value;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		/// <summary>
		/// Values are only stored: nothing reads them back or plays any animation, whereas Unity's
		/// Animator feeds them to its controller's state machine.
		/// </summary>
		public void SetFloat(string name, float value) { floats[name] = value; }
	}
}
