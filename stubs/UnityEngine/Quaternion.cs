// Stand-in for the Unity engine (not the engine itself): a rotation; only kept, never applied.
namespace UnityEngine {

public struct Quaternion {
}

}
