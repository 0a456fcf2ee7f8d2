// A plain stand-in for the Unity engine, which no registry serves: the members that src/Assets/Science
// and example/ call. Vector arithmetic is System.Numerics'; what Unity sets by itself, example/ sets.
using System;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        /// <summary>
        /// Unity defers destruction to the end of the frame; this stub marks the object at once and
        /// also deactivates it when it is a GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            (obj as GameObject)?.SetActive(false);
        }

        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; AddComponent<Transform>(); }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the named method, public or private, on every component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(component, value == null ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent never moves its children here, unlike Unity's world-space
        /// position; parent only feeds activeInHierarchy.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void Rotate(Vector3 axis, float angle)
        {
            if (axis.v != N.Vector3.Zero)
                rotation = new Quaternion(rotation.q * N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.v), angle * MathF.PI / 180));
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal N.Vector3 v => new N.Vector3(x, y, z);
        public static implicit operator Vector3(N.Vector3 a) => new Vector3(a.X, a.Y, a.Z);

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => a.v + b.v;
        public static Vector3 operator -(Vector3 a, Vector3 b) => a.v - b.v;
        public static Vector3 operator *(Vector3 a, float d) => a.v * d;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a.v, b.v, Math.Clamp(t, 0, 1));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        internal Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point.v, rotation.q);
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var z = N.Vector3.Normalize(forward.v);
            var x = N.Vector3.Normalize(N.Vector3.Cross(up.v, z));
            var y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        /// <summary>
        /// NextSingle stays below 1, so this never returns maxInclusive, which Unity's float Range
        /// can.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + System.Random.Shared.NextSingle() * (maxInclusive - minInclusive);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float> { ["Horizontal"] = 0, ["Vertical"] = 0 };
        public static Vector2 mouseScrollDelta;
        /// <summary>
        /// Returns the stored value unsmoothed, where Unity eases keyboard axes toward their
        /// target.
        /// </summary>
        public static float GetAxis(string axisName) => axes[axisName];
    }

    public class Animation : Component
    {
        string playing;

        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public class Rigidbody : Component
    {
        public Quaternion rotation => transform.rotation;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collider : Component { }

    public class Camera : Component
    {
        /// <summary>
        /// A settable field here; in Unity, main is read-only and finds the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main;
        public float fieldOfView = 60;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
