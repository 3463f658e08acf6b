// Stand-in for the Unity engine (not the engine itself): the screen size in pixels, set by the host.
namespace UnityEngine {

public static class Screen {

public static int width;
public static int height;

}

}
