// Stand-in for the Facebook sign-in and sharing service, written from what the scripts call: a
// sign-in service is not rebuilt; each call prints one line.
using UnityEngine;

public class FacebookSNS {
	static FacebookSNS instance;

	public static FacebookSNS Instance() { return instance ?? (instance = new FacebookSNS()); }

	public void Login() { Debug.Log("facebook: logged in"); }

	public void PostScore(int score) { Debug.Log("facebook: score " + score + " posted"); }
}
