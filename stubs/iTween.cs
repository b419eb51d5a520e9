// Small working replacement for the iTween tweening library: MoveTo really moves the object to the
// target on the named axes (x, y) over "time" seconds after "delay", through the frame loop.
// The easing curve ("easetype") stays linear here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	// Objects have no parents here, so "islocal" moves the same position.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.from = target.transform.position;
	}

	float get (string key, float otherwise) { return args.Contains (key) ? Convert.ToSingle (args [key]) : otherwise; }

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = Math.Max (0, elapsed - get ("delay", 0)) / get ("time", 1);
		Vector3 to = new Vector3 (get ("x", from.x), get ("y", from.y), from.z);
		transform.position = Vector3.Lerp (from, to, t);
		if (t >= 1) Destroy (this);
	}
}
