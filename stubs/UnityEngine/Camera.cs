// Stand-in for the Unity engine (not the engine itself): an orthographic camera looking along +z.
namespace UnityEngine {

public class Camera : Behaviour {

/// <summary>
/// Half the screen height in world units.
/// </summary>
public float orthographicSize = 5f;

/// <summary>
/// A ray along +z from the world point under the pixel; the screen centre is the camera's position.
/// </summary>
public Ray ScreenPointToRay(Vector3 pos) {
	float unit = 2f * orthographicSize / Screen.height;
	Vector3 offset = new Vector3((pos.x - Screen.width / 2f) * unit, (pos.y - Screen.height / 2f) * unit, 0f);
	return new Ray(transform.position + offset, new Vector3(0f, 0f, 1f));
}

}

}
