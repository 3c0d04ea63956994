// Stand-in for the iTween plug-in: small linear tweens over "time" (after "delay"), each run by an iTween component it adds to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public string type;
	public float time = 1, delay, elapsed;
	public Vector3 from, to, amount, applied;

	public static Hashtable Hash (params object[] args)
	{
		var h = new Hashtable ();
		// An odd last argument is dropped here, whereas iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h [args [i]] = args [i + 1];
		return h;
	}
	static float Num (Hashtable h, string key, float fallback) { return h.ContainsKey (key) ? Convert.ToSingle (h [key]) : fallback; }
	// The vector a hash names: "key" as a Vector3, else its x, y, z entries over the fallback.
	static Vector3 Vec (Hashtable h, string key, Vector3 fallback)
	{
		if (h.ContainsKey (key) && h [key] is Vector3) return (Vector3)h [key];
		return new Vector3 (Num (h, "x", fallback.x), Num (h, "y", fallback.y), Num (h, "z", fallback.z));
	}
	/// <summary>
	/// Every tween runs linearly. iTween eases with easeOutExpo by default and reads keys such as
	/// "easetype" and "oncomplete", but this stub ignores all keys except time, delay, position,
	/// x/y/z and amount.
	/// </summary>
	static iTween Launch (GameObject target, string type, Hashtable h)
	{
		var t = target.AddComponent<iTween> ();
		t.type = type;
		t.time = Num (h, "time", 1);
		t.delay = Num (h, "delay", 0);
		return t;
	}

	public static void MoveFrom (GameObject target, Hashtable args)
	{
		Vector3 here = target.transform.position;
		iTween t = Launch (target, "move", args);
		t.from = Vec (args, "position", here); t.to = here;
		target.transform.position = t.from;
	}
	public static void RotateBy (GameObject target, Hashtable args) { Launch (target, "rotate", args).amount = Vec (args, "amount", Vector3.zero) * 360; }
	public static void RotateBy (GameObject target, Vector3 amount, float time) { RotateBy (target, Hash ("amount", amount, "time", time)); }
	public static void ShakeScale (GameObject target, Hashtable args)
	{
		iTween t = Launch (target, "shake", args);
		t.from = target.transform.localScale; t.amount = Vec (args, "amount", Vector3.zero);
	}
	public static void PunchScale (GameObject target, Hashtable args)
	{
		iTween t = Launch (target, "punch", args);
		t.from = target.transform.localScale; t.amount = Vec (args, "amount", Vector3.zero);
	}
	public static void PunchScale (GameObject target, Vector3 amount, float time) { PunchScale (target, Hash ("amount", amount, "time", time)); }

	void Update ()
	{
		elapsed += Time.deltaTime;
		float k = Mathf.Clamp01 ((elapsed - delay) / Mathf.Max (time, 0.0001f));
		if (elapsed < delay) return;
		Apply (k);
		if (k >= 1) Destroy (this);
	}

	void Apply (float k)
	{
		Transform tr = transform;
		switch (type) {
		case "move": tr.position = Vector3.Lerp (from, to, k); break;
		case "rotate": Vector3 now = amount * k; tr.Rotate (now - applied); applied = now; break;
		case "shake":
			Vector3 r = new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f));
			tr.localScale = k >= 1 ? from : from + Vector3.Scale (amount, r) * (1 - k);
			break;
		case "punch": tr.localScale = k >= 1 ? from : from + amount * (Mathf.Sin (k * Mathf.PI * 3) * (1 - k)); break;
		}
	}
}
