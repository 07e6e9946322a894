using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: objects built as a scene holds them, with what the Inspector sets.
/// </summary>
static class Scene {

    /// <summary>
    /// A new object holding T, made inactive so that fields can be set before Awake.
    /// </summary>
    public static T Make<T>(string name = null, Component parent = null, bool active = true) where T : Component {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        T component = go.AddComponent<T>();
        if (active) go.SetActive(true);
        return component;
    }

    public static T Add<T>(this Component c) where T : Component => c.gameObject.AddComponent<T>();
}
