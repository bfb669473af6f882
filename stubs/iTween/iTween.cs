// Stand-in for the iTween plug-in: moves, scales or shakes a transform over frames, then calls its oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad, easeInExpo, easeOutCirc }

	const int kMove = 0, kScale = 1, kShake = 2;
	/// <summary>
	/// The fixed seed makes every run shake the same way here, unlike iTween, which takes its shake
	/// offsets from UnityEngine.Random.
	/// </summary>
	static readonly System.Random sRandom = new System.Random(1);

	int m_kind;
	Hashtable m_args;
	Vector3 m_from, m_to;
	float m_time, m_delay, m_elapsed;
	bool m_started;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, kMove); }

	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, kShake); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), kScale); }

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }

	// Starts at "scale" and goes back to the scale the object has now.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, kScale);
		t.m_to = target.transform.localScale;
		t.m_from = target.transform.localScale = (Vector3)args["scale"];
		t.m_started = true;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponentsInChildren<iTween>(true))
			if (t.gameObject == target) { t.enabled = false; Destroy(t); }
	}

	static iTween Launch(GameObject target, Hashtable args, int kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.m_kind = kind;
		t.m_args = args;
		t.m_time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1f;
		t.m_delay = args["delay"] != null ? Convert.ToSingle(args["delay"]) : 0f;
		return t;
	}

	void Update()
	{
		if (m_delay > 0f)
		{
			m_delay -= Time.deltaTime;
			return;
		}
		Transform tr = transform;
		if (!m_started)
		{
			m_started = true;
			m_from = m_kind == kScale ? tr.localScale : tr.localPosition;
			m_to = m_kind == kScale ? (Vector3)m_args["scale"] : m_kind == kMove ? m_from + (Vector3)m_args["amount"] : m_from;
		}
		m_elapsed += Time.deltaTime;
		float p = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
		if (m_kind == kShake)
		{
			Vector3 a = (Vector3)m_args["amount"] * (1f - p);
			tr.localPosition = m_from + new Vector3(a.x * Rnd(), a.y * Rnd(), a.z * Rnd());
		}
		else if (m_kind == kScale)
			tr.localScale = Vector3.Lerp(m_from, m_to, Ease(p));
		else
			tr.localPosition = Vector3.Lerp(m_from, m_to, Ease(p));
		if (p < 1f)
			return;

		string complete = (string)m_args["oncomplete"];
		if (complete != null)
		{
			GameObject receiver = (GameObject)m_args["oncompletetarget"] ?? gameObject;
			receiver.SendMessage(complete, m_args["oncompleteparams"]);
		}
		Destroy(this);
	}

	static float Rnd() { return (float)(sRandom.NextDouble() * 2 - 1); }

	float Ease(float p)
	{
		switch (Convert.ToString(m_args["easetype"]))
		{
			case "easeOutQuad": return p * (2f - p);
			case "easeInExpo": return p == 0f ? 0f : (float)Math.Pow(2, 10 * (p - 1));
			case "easeOutCirc": return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
			// A missing or unlisted easetype gives linear motion in this stub, unlike iTween,
			// which defaults to easeOutExpo and supports many more curves.
			default: return p;
		}
	}
}
