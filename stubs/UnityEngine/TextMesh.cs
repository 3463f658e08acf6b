// Stand-in for the Unity engine (not the engine itself): a text in the scene, drawn by the Renderer beside it.
namespace UnityEngine {

public class TextMesh : Component {

public string text = "";
public TextAlignment alignment;

}

}
