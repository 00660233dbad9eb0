// Stand-in for the Unity engine's objects and components (not Unity's code): GameObject,
// Transform, MonoBehaviour with Invoke and coroutines, renderers, colliders and the inspector
// attributes, with only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        /// <summary>
        /// False for null or for an object destroyed at the end of an earlier frame.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && !o.Gone;

        public override string ToString() => name;

        /// <summary>
        /// Copies the hierarchy, each component member by member, at that world position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copy = Copy(original, parent);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                var c = (Component)component.MemberwiseClone();
                c.gameObject = copy;
                if (c is MonoBehaviour b) b.started = false;
                copy.components.Add(c);
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        /// <summary>
        /// The components of that type on the active objects of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool prefab;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Going inactive sends OnDisable to the behaviours that were active below it.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = Engine.InScene(this);
            activeSelf = value;
            if (was && !value) Disabled(transform);
        }

        static void Disabled(Transform t)
        {
            Engine.SendAll(t.gameObject, "OnDisable");
            foreach (var child in t.children.Where(c => c.gameObject.activeSelf)) Disabled(child);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Gone => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// The parent's position plus localPosition.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// A new parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var at = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = at;
            }
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        /// <summary>
        /// Runs the routine at once to its first yield, then once a frame after Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this };
            r.stack.Push(routine);
            Engine.routines.Add(r);
            r.Run();
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// A blank placeholder that has only its name.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Moves its object each frame. There are no solid collisions.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A box of that size centred on its object, for trigger overlaps only.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collider : Component
    {
    }

    public static class Physics
    {
        /// <summary>
        /// The active 3D colliders whose position lies within radius of center.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 center, float radius) =>
            Engine.Live<Collider>().Where(c => (c.transform.position - center).magnitude <= radius).ToArray();
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
