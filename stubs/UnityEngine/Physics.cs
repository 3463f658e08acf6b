// Stand-in for the Unity engine (not the engine itself): ray casts against the box colliders of active objects.
using System;

namespace UnityEngine {

public static class Physics {

/// <summary>
/// Finds the nearest collider within maxDistance whose object's layer is in layerMask.
/// </summary>
public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
	hitInfo = new RaycastHit();
	bool found = false;
	float nearest = maxDistance;
	foreach (GameObject go in Engine.objects) {
		if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) {
			continue;
		}
		foreach (Component c in go.components) {
			Collider collider = c as Collider;
			if (collider == null) {
				continue;
			}
			float distance = Enter(ray, collider.bounds);
			if (distance >= 0f && distance <= nearest) {
				nearest = distance;
				found = true;
				hitInfo.collider = collider;
				hitInfo.point = ray.origin + ray.direction * distance;
			}
		}
	}
	return found;
}

/// <summary>
/// Distance along the ray to where it enters the box, or -1 when it misses.
/// </summary>
static float Enter(Ray ray, Bounds box) {
	float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
	float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
	float[] min = { box.min.x, box.min.y, box.min.z };
	float[] max = { box.max.x, box.max.y, box.max.z };
	float enter = 0f;
	float exit = float.MaxValue;
	for (int i = 0; i < 3; i++) {
		if (direction[i] == 0f) {
			if (origin[i] < min[i] || origin[i] > max[i]) {
				return -1f;
			}
		} else {
			float a = (min[i] - origin[i]) / direction[i];
			float b = (max[i] - origin[i]) / direction[i];
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
		}
	}
	return enter <= exit ? enter : -1f;
}

}

}
