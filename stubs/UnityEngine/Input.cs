// Stand-in for the Unity engine (not the engine itself): the device's input of this frame, from the levers the host sets in Engine.
namespace UnityEngine {

public static class Input {

public static int touchCount {
	get { return Engine.touches.Length; }
}

/// <summary>
/// Follows the first touch while there are touches.
/// </summary>
public static Vector3 mousePosition {
	get { return Engine.touches.Length > 0 ? (Vector3)Engine.touches[0].position : Engine.mousePosition; }
}

public static string inputString {
	get { return Engine.typed; }
}

/// <summary>
/// deltaPosition is the move since that finger's last frame.
/// </summary>
public static Touch GetTouch(int index) {
	Touch touch = Engine.touches[index];
	if (touch.phase != TouchPhase.Began && index < Engine.lastTouches.Length) {
		touch.deltaPosition = touch.position - Engine.lastTouches[index].position;
	}
	return touch;
}

public static bool GetMouseButton(int button) {
	return button == 0 && Engine.mouseButton;
}

public static bool GetMouseButtonDown(int button) {
	return button == 0 && Engine.mouseButton && !Engine.lastMouseButton;
}

public static bool GetMouseButtonUp(int button) {
	return button == 0 && !Engine.mouseButton && Engine.lastMouseButton;
}

public static float GetAxis(string axisName) {
	return axisName == "Mouse ScrollWheel" ? Engine.wheel : 0f;
}

public static bool GetKey(KeyCode key) {
	return Engine.keys.Contains(key);
}

public static bool GetKeyDown(KeyCode key) {
	return Engine.keys.Contains(key) && !Engine.lastKeys.Contains(key);
}

}

}
