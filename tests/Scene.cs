using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the objects a scene would hold, on a fresh engine and a fresh save folder.
public static class Scene
{
    public static void New()
    {
        Engine.Reset();
        string folder = Path.Combine(Path.GetTempPath(), "upinipin-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = folder;
    }

    public static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new() =>
        Make(name, parent, position).AddComponent<T>();
}
