// Stand-in for the Unity engine (not the engine itself): the engine's own part. It calls the lifecycle of behaviours
// (Awake when the object first becomes active, OnEnable, OnDisable, OnDestroy, Start, Update), runs
// coroutines, and holds the host's levers for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public static class Engine {

public const float step = 1f / 32f;
/// <summary>
/// Layer names by index, named by the host.
/// </summary>
public static string[] layers = new string[32];
public static Vector3 mousePosition;
public static bool mouseButton;
public static float wheel;
public static Touch[] touches = new Touch[0];
public static string typed = "";
public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
/// <summary>
/// The phone keyboard opened last, its placeholder, and whether it hides what is typed.
/// </summary>
public static TouchScreenKeyboard keyboard;
public static string keyboardPlaceholder;
public static bool keyboardSecure;

internal static bool lastMouseButton;
internal static Touch[] lastTouches = new Touch[0];
internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
internal static List<GameObject> objects = new List<GameObject>();
internal static List<Behaviour> behaviours = new List<Behaviour>();
static List<(MonoBehaviour owner, IEnumerator routine, int frame, float time)> coroutines = new List<(MonoBehaviour, IEnumerator, int, float)>();
static int frame;

/// <summary>
/// Advances the time one step, calls Start before a behaviour's first Update, Update in creation
/// order, then resumes the coroutines that are due. The levers of one frame are then cleared.
/// </summary>
public static void Frame() {
	frame++;
	Time.time = frame * step;
	foreach (Behaviour b in behaviours.ToArray()) {
		if (b.notifiedEnabled) {
			if (!b.started) {
				b.started = true;
				Call(b, "Start");
			}
			Call(b, "Update");
		}
	}
	var due = coroutines;
	coroutines = new List<(MonoBehaviour, IEnumerator, int, float)>();
	foreach (var c in due) {
		// A coroutine stops when its object is inactive or destroyed.
		if (!c.owner.gameObject.activeInHierarchy) {
			continue;
		}
		if (frame >= c.frame && Time.time >= c.time) {
			Resume(c.owner, c.routine);
		} else {
			coroutines.Add(c);
		}
	}
	lastMouseButton = mouseButton;
	lastTouches = touches;
	lastKeys = new HashSet<KeyCode>(keys);
	touches = new Touch[0];
	typed = "";
	wheel = 0f;
}

/// <summary>
/// The phone keyboard closes with Done or Canceled.
/// </summary>
public static void FinishKeyboard(TouchScreenKeyboard.Status status) {
	keyboard.status = status;
	keyboard.active = false;
}

/// <summary>
/// Destroys every object and clears the time and the levers, for a new scene.
/// </summary>
public static void Reset() {
	foreach (GameObject go in objects.ToArray()) {
		if (!go.destroyed && go.transform.parent == null) {
			Destroy(go);
		}
	}
	coroutines.Clear();
	frame = 0;
	Time.time = 0f;
	mousePosition = new Vector3(0f, 0f, 0f);
	mouseButton = lastMouseButton = false;
	touches = lastTouches = new Touch[0];
	keys.Clear();
	lastKeys.Clear();
	typed = "";
	wheel = 0f;
	keyboard = null;
	TouchScreenKeyboard.isSupported = false;
}

internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
	if (routine.MoveNext()) {
		WaitForSeconds wait = routine.Current as WaitForSeconds;
		coroutines.Add((owner, routine, frame + 1, wait == null ? 0f : Time.time + wait.seconds));
	}
}

/// <summary>
/// Awake for behaviours whose object is active for the first time, then OnEnable or OnDisable
/// where being active and enabled changed.
/// </summary>
internal static void Refresh() {
	foreach (Behaviour b in behaviours.ToArray()) {
		if (!b.awoken && b.gameObject.activeInHierarchy) {
			b.awoken = true;
			Call(b, "Awake");
		}
		bool on = b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		if (on != b.notifiedEnabled) {
			b.notifiedEnabled = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}
	}
}

internal static void Destroy(GameObject go) {
	if (go.transform.parent != null) {
		go.transform.parent.children.Remove(go.transform);
	}
	MarkDestroyed(go);
	Refresh();
	foreach (Behaviour b in behaviours.ToArray()) {
		if (b.destroyed) {
			behaviours.Remove(b);
			if (b.awoken) {
				Call(b, "OnDestroy");
			}
		}
	}
	objects.RemoveAll(o => o.destroyed);
}

static void MarkDestroyed(GameObject go) {
	go.destroyed = true;
	foreach (Component c in go.components) {
		c.destroyed = true;
	}
	foreach (Transform child in go.transform.children) {
		MarkDestroyed(child.gameObject);
	}
}

/// <summary>
/// Calls a method without parameters, private ones too, when the component's class has it.
/// </summary>
internal static void Call(Component target, string method) {
	for (Type t = target.GetType(); t != null; t = t.BaseType) {
		MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (m != null) {
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return;
		}
	}
}

}

}
