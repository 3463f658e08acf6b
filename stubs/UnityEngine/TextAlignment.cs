// Stand-in for the Unity engine (not the engine itself): the alignment of a TextMesh.
namespace UnityEngine {

public enum TextAlignment {
	Left,
	Center,
	Right
}

}
