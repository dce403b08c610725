// Scene 2, "Home": the hub.
using UnityEngine;

public static partial class world
{
    static void build_hub()
    {
        GameObject camera = obj("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
    }
}
