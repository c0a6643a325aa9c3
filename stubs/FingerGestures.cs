// Stand-in for the FingerGestures touch library, written from what the scripts call. The host's
// finger down / move / up sends OnFingerDown / OnFingerMove / OnFingerUp to the objects that listen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FingerGestures {
	public class Finger {
		public int Index;
		public Vector2 Position;
	}

	static Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	public static void Down(int index, Vector2 position) {
		var finger = new Finger { Index = index, Position = position };
		fingers[index] = finger;
		Engine.Broadcast("OnFingerDown", new FingerDownEvent { Finger = finger, Selection = Pick(position) });
	}

	public static void Move(int index, Vector2 position) {
		if (!fingers.TryGetValue(index, out Finger finger)) return;
		finger.Position = position;
		Engine.Broadcast("OnFingerMove", new FingerMotionEvent { Finger = finger });
	}

	public static void Up(int index) {
		if (fingers.Remove(index, out Finger finger)) Engine.Broadcast("OnFingerUp", new FingerUpEvent { Finger = finger });
	}

	/// <summary>The object whose collider lies under the screen point; none off the screen.</summary>
	static GameObject Pick(Vector2 p) {
		if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) return null;
		var world = new Vector2(p.x - Screen.width / 2f, p.y - Screen.height / 2f);
		return GameObject.all.Where(g => g.activeInHierarchy).FirstOrDefault(g => g.components.OfType<Collider2D>().Any(c => c.Contains(world)));
	}
}

public class FingerDownEvent {
	public FingerGestures.Finger Finger;
	public GameObject Selection;
}

public class FingerUpEvent {
	public FingerGestures.Finger Finger;
}

public class FingerMotionEvent {
	public FingerGestures.Finger Finger;
}
