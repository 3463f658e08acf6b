// Stand-in for the Unity engine (not the engine itself): base of engine objects, true while not destroyed.
namespace UnityEngine {

public class Object {

public string name;
internal bool destroyed;

public static implicit operator bool(Object obj) {
	return obj != null && !obj.destroyed;
}

/// <summary>
/// Copies a GameObject with its components (not its children) to a new object without a parent.
/// </summary>
public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
	GameObject source = original as GameObject;
	GameObject copy = new GameObject(source.name + "(Clone)");
	copy.SetActive(false);
	copy.layer = source.layer;
	copy.transform.position = position;
	copy.transform.rotation = rotation;
	copy.transform.localScale = source.transform.localScale;
	foreach (Component c in source.components) {
		copy.Attach((Component)c.MemberwiseClone());
	}
	copy.SetActive(source.activeSelf);
	return copy as T;
}

public static void Destroy(GameObject obj) {
	Engine.Destroy(obj);
}

}

}
