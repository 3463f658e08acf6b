// Stand-in for the Unity engine (not the engine itself): an object of the scene with its components.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class GameObject : Object {

internal List<Component> components = new List<Component>();
public int layer;

public GameObject(string name) {
	this.name = name;
	transform = new Transform();
	transform.gameObject = this;
	Engine.objects.Add(this);
}

public Transform transform { get; }

public bool activeSelf { get; private set; } = true;

public bool activeInHierarchy {
	get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
}

public void SetActive(bool value) {
	activeSelf = value;
	Engine.Refresh();
}

public T AddComponent<T>() where T : Component, new() {
	T component = new T();
	Attach(component);
	return component;
}

internal void Attach(Component component) {
	component.gameObject = this;
	components.Add(component);
	Behaviour behaviour = component as Behaviour;
	if (behaviour != null) {
		behaviour.awoken = behaviour.notifiedEnabled = behaviour.started = false;
		Engine.behaviours.Add(behaviour);
		Engine.Refresh();
	}
}

public T GetComponent<T>() {
	foreach (Component c in components) {
		if (c is T) {
			return (T)(object)c;
		}
	}
	return default(T);
}

public T GetComponentInParent<T>() {
	for (Transform t = transform; t != null; t = t.parent) {
		T found = t.gameObject.GetComponent<T>();
		if (found != null) {
			return found;
		}
	}
	return default(T);
}

/// <summary>
/// Components of active objects, this object first, then its children depth first.
/// </summary>
public Component[] GetComponentsInChildren(Type type) {
	List<Component> found = new List<Component>();
	CollectComponents(type, found);
	return found.ToArray();
}

void CollectComponents(Type type, List<Component> found) {
	if (!activeInHierarchy) {
		return;
	}
	foreach (Component c in components) {
		if (type.IsInstanceOfType(c)) {
			found.Add(c);
		}
	}
	foreach (Transform child in transform.children) {
		child.gameObject.CollectComponents(type, found);
	}
}

/// <summary>
/// Calls the method, private ones too, on every script of this object that has it.
/// </summary>
public void SendMessage(string methodName, SendMessageOptions options) {
	foreach (Component c in components.ToArray()) {
		if (c is MonoBehaviour) {
			Engine.Call(c, methodName);
		}
	}
}

}

}
