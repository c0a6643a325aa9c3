// Stand-in for the Google Analytics service, written from what the scripts call: a component the
// scene holds; each event is printed.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
