using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The tests share the engine's clock and scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes as the example does: an inactive object, its fields set, then activated.
/// </summary>
internal static class Scene
{
    public static readonly Color Black = new Color(0, 0, 0, 1);
    public static readonly Color White = new Color(1, 1, 1, 1);

    public static T Build<T>(params (string field, object value)[] fields) where T : Component, new()
    {
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        var component = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields) Engine.Set(component, field, value);
        gameObject.SetActive(true);
        return component;
    }

    public static UnityEvent Response(UnityAction call)
    {
        var response = new UnityEvent();
        response.AddListener(call);
        return response;
    }

    /// <summary>
    /// The lines that the action prints.
    /// </summary>
    public static string[] Output(Action action)
    {
        var previous = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return writer.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }
}
