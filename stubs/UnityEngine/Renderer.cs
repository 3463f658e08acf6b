// Stand-in for the Unity engine (not the engine itself): a monospace text renderer: each character of the TextMesh beside it is one unit wide and
// one unit high, times the scales of its object and parents, starting at the object's position.
namespace UnityEngine {

public class Renderer : Component {

public Bounds bounds {
	get {
		Vector3 scale = transform.lossyScale;
		float width = GetComponent<TextMesh>().text.Length * scale.x;
		return new Bounds(transform.position + new Vector3(width / 2f, 0f, 0f), new Vector3(width, scale.y, 0f));
	}
}

}

}
