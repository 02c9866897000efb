// Stands in for the iTween animation library: Hash, Stop and ScaleTo (scale, time, easetype, looptype,
// ignoretimescale). ScaleTo adds an iTween component to the target that moves its localScale frame by
// frame; with ignoretimescale it advances by the host's unscaled frame step, so it runs while paused.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCirc, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	Vector3 m_from;
	Vector3 m_to;
	float m_time = 1f;
	EaseType m_ease = EaseType.easeOutExpo;
	LoopType m_loop = LoopType.none;
	bool m_ignoreTimeScale;
	float m_elapsed;
	bool m_back;

	public static Hashtable Hash(params object[] a_args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < a_args.Length; i += 2)
		{
			h[a_args[i]] = a_args[i + 1];
		}
		return h;
	}

	public static void Stop(GameObject a_target)
	{
		foreach (iTween t in a_target.GetComponents<iTween>())
		{
			t.enabled = false;
			Destroy(t);
		}
	}

	public static void ScaleTo(GameObject a_target, Hashtable a_args)
	{
		iTween t = a_target.AddComponent<iTween>();
		t.m_from = a_target.transform.localScale;
		t.m_to = (Vector3)a_args["scale"];
		if (a_args.Contains("time")) t.m_time = Convert.ToSingle(a_args["time"]);
		if (a_args.Contains("easetype")) t.m_ease = (EaseType)a_args["easetype"];
		if (a_args.Contains("looptype")) t.m_loop = (LoopType)a_args["looptype"];
		if (a_args.Contains("ignoretimescale")) t.m_ignoreTimeScale = (bool)a_args["ignoretimescale"];
	}

	void Update()
	{
		m_elapsed += m_ignoreTimeScale ? Engine.FrameStep : Time.deltaTime;
		float p = Math.Min(m_elapsed / m_time, 1f);
		float e = Ease(m_back ? 1f - p : p);
		transform.localScale = m_from + (m_to - m_from) * e;
		if (p < 1f)
		{
			return;
		}
		if (m_loop == LoopType.none)
		{
			enabled = false;
			Destroy(this);
			return;
		}
		m_elapsed -= m_time;
		if (m_loop == LoopType.pingPong)
		{
			m_back = !m_back;
		}
	}

	float Ease(float a_p)
	{
		switch (m_ease)
		{
			case EaseType.easeOutCirc: return (float)Math.Sqrt(1f - (a_p - 1f) * (a_p - 1f));
			case EaseType.easeOutExpo: return a_p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * a_p);
			default: return a_p;
		}
	}
}
