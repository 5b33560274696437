// A stand-in for the Unity engine, not the engine: the scene's objects and components, only as the
// scripts call them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity can copy any Object and keeps the original's active state and children. Here
            // the original must be a GameObject, the copy is always active, children are not
            // copied, and each component is a shallow MemberwiseClone.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components.Skip(1))
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Host.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Host.Scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable is sent, and a parent's state
            // doesn't pass to its children, unlike Unity.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            component.started = false;
            components.Add(component);
            // Awake is sent at once even on an inactive object, whereas Unity waits until the
            // object is activated.
            component.Send("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An unknown tag gives an empty array here, whereas Unity throws.
            return Host.Scene.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Animation animation
        {
            get { return gameObject.GetComponent<Animation>(); }
        }

        public Renderer renderer
        {
            get { return gameObject.GetComponent<Renderer>(); }
        }

        // Unity's messages: a method of that name, private ones too.
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                // Unity accepts null to unparent and leaves the old parent's child list; here null
                // throws, and the old parent keeps this child.
                value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public float normalizedTime;
        public float speed = 1;
        internal float length;
        internal bool playing;
    }

    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get { return states[name]; }
        }

        public bool isPlaying
        {
            get { return states.Values.Any(s => s.playing); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        // Stops and rewinds the others; a clip already playing goes on.
        public bool Play(string animation)
        {
            // An unknown clip name throws KeyNotFoundException here, whereas Unity's Play returns
            // false.
            foreach (AnimationState state in states.Values.Where(s => s != states[animation]))
            {
                state.playing = false;
                state.normalizedTime = 0;
            }
            states[animation].playing = true;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return states[name].playing;
        }

        // A playing clip moves on by speed·dt/length and stops, rewound, at its end.
        internal void Advance(float dt)
        {
            foreach (AnimationState state in states.Values.Where(s => s.playing))
            {
                state.normalizedTime += state.speed * dt / state.length;
                if (state.normalizedTime >= 1)
                {
                    state.playing = false;
                    state.normalizedTime = 0;
                }
            }
        }
    }
}
