// Stand-in for the Unity engine: what src/ calls, and a frame loop.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Vector3Names {
    extension(Vector3 vector) {
        public static Vector3 zero => Vector3.Zero;
        public Vector3 normalized => Vector3.Normalize(vector);
    }
}

public class SerializeField : Attribute { }
public class Material { public string name; }
public class Collision { public GameObject gameObject; }

public static class Random {
    /// <summary>
    /// NextSingle stays below 1, so max is never returned, unlike Unity's float Range, which can
    /// return it.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {
    public Vector3 position, forward;
    public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
}

public class Rigidbody : Component {
    public Vector3 velocity;
    /// <summary>
    /// Mass is ignored here, as if it were 1, while Unity's default force mode divides by mass.
    /// </summary>
    public void AddForce(Vector3 force) => velocity += force * Engine.deltaTime;
}

public class Renderer : Component { public Material sharedMaterial; }
public class Collider : Component { public bool isTrigger; internal List<Collider> touching = new(); }

public class MonoBehaviour : Component {
    internal List<Action> invokes = new();

    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        float next = Engine.time + time;
        invokes.Add(() => { for (; next <= Engine.time; next += repeatRate) Send(methodName); });
    }

    internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class GameObject {
    internal static List<Component> components = new();
    public string tag;
    public bool activeInHierarchy = true;
    public GameObject() => AddComponent<Transform>();
    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeInHierarchy = value;
    public T GetComponent<T>() => components.Where(c => c.gameObject == this).OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() { T component = new() { gameObject = this }; components.Add(component); return component; }
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();
}

public static class Engine {
    internal static float time, deltaTime;
    static HashSet<MonoBehaviour> started = new();

    // Colliders are spheres of radius 0.5.
    public static void Step(float frameLength) {
        deltaTime = frameLength;
        List<MonoBehaviour> fresh = Active<MonoBehaviour>().FindAll(started.Add);
        fresh.ForEach(b => b.Send("Awake"));
        fresh.ForEach(b => b.Send("Start"));
        Active<MonoBehaviour>().ForEach(b => b.Send("FixedUpdate"));
        Active<Rigidbody>().ForEach(body => body.transform.position += body.velocity * deltaTime);
        foreach (Collider self in Active<Collider>()) {
            // Contacts here need no Rigidbody, unlike Unity, where one side must have one for
            // these events.
            List<Collider> touching = Active<Collider>().FindAll(other => other != self && Vector3.Distance(other.transform.position, self.transform.position) < 1f);
            foreach (Collider other in touching.Except(self.touching)) {
                bool trigger = self.isTrigger || other.isTrigger;
                Active<MonoBehaviour>().FindAll(b => b.gameObject == self.gameObject).ForEach(b => b.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject }));
            }
            self.touching = touching;
        }
        Active<MonoBehaviour>().ForEach(b => { b.Send("Update"); b.invokes.ForEach(invoke => invoke()); });
        time += frameLength;
    }

    internal static List<T> Active<T>() => GameObject.components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToList();
}
