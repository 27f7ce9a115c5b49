// Stand-in for the Unity engine, which can't be had here: only the members that the code calls.
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
            return System.MathF.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    public class Object
    {
        private bool destroyed;

        public static void Destroy(Object obj) => obj.destroyed = true;

        // As in the engine, a destroyed object compares equal to null.
        private static bool Gone(Object obj) => obj is null || obj.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Gone(a) && Gone(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public Transform transform = new Transform();
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        // The engine calls a new component's Awake; the mod loader adds its plug-ins this way.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    // The host advances the clock.
    public static class Time
    {
        public static float time;
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
    }
}
