// Stand-in for the analytics plug-in, a service: prints the hit.
using UnityEngine;

public class Analytics {
	public static Analytics gua = new Analytics ();

	public void sendEventHit (string category, string action, string label, long value) { Debug.Log ("analytics: " + category + " " + action); }
}
