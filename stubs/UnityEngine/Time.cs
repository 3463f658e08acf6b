// Stand-in for the Unity engine (not the engine itself): the time of this frame in seconds, advanced by Engine.Frame.
namespace UnityEngine {

public static class Time {

public static float time { get; internal set; }

}

}
