// Stand-in for the Unity engine (not the engine itself): what a ray cast hit.
namespace UnityEngine {

public struct RaycastHit {

public Vector3 point;
public Collider collider;

}

}
