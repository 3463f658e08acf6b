// Stand-in for the Unity engine (not the engine itself): position, scale and parent of a GameObject. Rotation is kept, not applied.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {

internal List<Transform> children = new List<Transform>();
protected Transform parentTransform;
public Vector3 localPosition;
public Vector3 localScale = new Vector3(1f, 1f, 1f);
public Quaternion rotation;

/// <summary>
/// Setting the parent keeps the world position.
/// </summary>
public Transform parent {
	get { return parentTransform; }
	set {
		Vector3 world = position;
		if (parentTransform != null) {
			parentTransform.children.Remove(this);
		}
		parentTransform = value;
		if (value != null) {
			value.children.Add(this);
		}
		position = world;
	}
}

internal Vector3 lossyScale {
	get { return parent == null ? localScale : Vector3.Scale(localScale, parent.lossyScale); }
}

public Vector3 position {
	get { return parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale); }
	set {
		if (parent == null) {
			localPosition = value;
		} else {
			Vector3 offset = value - parent.position;
			Vector3 scale = parent.lossyScale;
			localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
		}
	}
}

public IEnumerator GetEnumerator() {
	return children.ToArray().GetEnumerator();
}

}

}
