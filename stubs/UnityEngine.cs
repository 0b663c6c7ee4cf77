// Stand-in for the Unity engine, not Unity itself: a plain 2D part of it, what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored, so no required component gets added, unlike Unity, which adds it.
    /// </summary>
    public RequireComponent(Type type)
    {
    }
}

public enum KeyCode
{
    W, A, S, D, Q, E, Space, Mouse0, Mouse1, Mouse2
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public Vector2 normalized => this * (x * x + y * y > 0 ? 1 / MathF.Sqrt(x * x + y * y) : 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator *(Vector2 a, Vector2 b) => new(a.x * b.x, a.y * b.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
}

public struct Quaternion
{
    public float angle;

    public static readonly Quaternion identity;
    public static Quaternion Euler(Vector3 euler) => new() { angle = euler.z };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new() { angle = a.angle + b.angle };
}

public class Object
{
    internal static readonly List<GameObject> scene = [];

    public static Object FindObjectOfType(Type type) => scene.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

    /// <summary>
    /// The parent is ignored, unlike Unity, which makes the copy its child.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject copy = new();
        original.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        return copy;
    }

    /// <summary>
    /// Rotation and parent are ignored, unlike Unity, which sets both on the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = Instantiate(original, parent);
        copy.transform.position = position;
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = [];

    public GameObject() => scene.Add(this);
    public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        component.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    float radians => rotation.angle * MathF.PI / 180;
    public Vector3 right => new(MathF.Cos(radians), MathF.Sin(radians), 0);
    public Vector3 up => new(-MathF.Sin(radians), MathF.Cos(radians), 0);
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Nothing moves the transform by this velocity, unlike Unity's physics.
    /// </summary>
    public Vector2 velocity;
    public float rotation;

    public void MoveRotation(Quaternion target) => (rotation, transform.rotation) = (target.angle, target);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(routine);
}

public class WaitForSeconds(float seconds)
{
    internal float time = Time.time + seconds;
}

public static class Time
{
    public static float time, fixedDeltaTime = 0.02f;
}

public static class Screen
{
    public static int width, height;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input
{
    internal static KeyCode[] held = [], down = [];

    public static bool anyKeyDown => down.Any();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    /// <summary>
    /// Unknown axis names read E and Q here, unlike Unity, which throws for an axis not set up.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axisName switch
    {
        "Horizontal" => Axis(KeyCode.A, KeyCode.D),
        "Vertical" => Axis(KeyCode.S, KeyCode.W),
        _ => Axis(KeyCode.E, KeyCode.Q),
    };

    static float Axis(KeyCode negative, KeyCode positive) => held.Contains(positive).CompareTo(held.Contains(negative));
}

public static class PlayerLoop
{
    static readonly List<IEnumerator> routines = [];

    public static void Frame(params KeyCode[] held)
    {
        (Input.down, Input.held) = (held.Except(Input.held).ToArray(), held);
        Time.time += Time.fixedDeltaTime;
        List<MonoBehaviour> behaviours = Object.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        // Update runs before FixedUpdate, once each a frame, while Unity runs fixed steps first,
        // zero or more times.
        behaviours.ForEach(b => b.Send("Update"));
        behaviours.ForEach(b => b.Send("FixedUpdate"));
        routines.Where(r => ((WaitForSeconds)r.Current).time <= Time.time).ToList().ForEach(Resume);
    }

    internal static void Resume(IEnumerator routine)
    {
        routines.Remove(routine);
        if (routine.MoveNext())
        {
            routines.Add(routine);
        }
    }
}
