// Stand-in for the Unity engine (not the engine itself): a box around its object's position, scaled by the scales of its object and parents.
namespace UnityEngine {

public class Collider : Component {

public Vector3 size = new Vector3(1f, 1f, 1f);

public Bounds bounds {
	get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); }
}

}

}
