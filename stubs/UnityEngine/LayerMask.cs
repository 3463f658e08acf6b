// Stand-in for the Unity engine (not the engine itself): a bit mask of layers; the host names its layers in Engine.layers.
using System;

namespace UnityEngine {

public struct LayerMask {

public int value;

public static implicit operator int(LayerMask mask) {
	return mask.value;
}

public static implicit operator LayerMask(int value) {
	return new LayerMask { value = value };
}

/// <summary>
/// An unknown name adds no bit.
/// </summary>
public static int GetMask(params string[] layerNames) {
	int mask = 0;
	foreach (string layerName in layerNames) {
		int layer = Array.IndexOf(Engine.layers, layerName);
		if (layer >= 0) {
			mask |= 1 << layer;
		}
	}
	return mask;
}

}

}
