// Stand-in for Unity's scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static readonly Dictionary<string, Action> builders = new();
    static Scene active;

    // Host side: how the scene of this name is made.
    public static void Register(string name, Action build) => builders[name] = build;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string name)
    {
        foreach (var made in GameObject.scene.ToArray()) Object.Destroy(made);
        MonoBehaviour.routines.Clear();
        active.name = name;
        builders[name]();
    }
}
