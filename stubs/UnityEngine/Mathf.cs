// Stand-in for the Unity engine (not the engine itself): math helpers.
using System;

namespace UnityEngine {

public static class Mathf {

public static int Max(int a, int b) {
	return Math.Max(a, b);
}

public static int Min(int a, int b) {
	return Math.Min(a, b);
}

public static float Abs(float f) {
	return Math.Abs(f);
}

public static int Clamp(int value, int min, int max) {
	return Math.Clamp(value, min, max);
}

public static float Clamp01(float value) {
	return Math.Clamp(value, 0f, 1f);
}

}

}
