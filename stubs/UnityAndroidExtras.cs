// Stand-in for the Android extras plug-in, written from what the scripts call: the phone's toast
// is a device, so the toast is printed.
using UnityEngine;

public class UnityAndroidExtras {
	public static UnityAndroidExtras instance = new UnityAndroidExtras();

	public void makeToast(string text, int length) { Debug.Log("toast: " + text); }
}
