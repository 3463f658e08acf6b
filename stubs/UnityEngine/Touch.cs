// Stand-in for the Unity engine (not the engine itself): one finger on the screen.
namespace UnityEngine {

public struct Touch {

public TouchPhase phase;
public Vector2 position;
public Vector2 deltaPosition;

}

}
