// Stand-in of the Unity engine (not Unity itself): the built-in components, in their plain
// behaviour, with no rendering, sound output or physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class AnimationState
    {
        public string name;
    }

    /// <summary>The legacy animation component: named states, one playing at a time.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        string playing;
        public void AddState(string name) => states.Add(new AnimationState { name = name });
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public void CrossFade(string name) => playing = name;
        public bool IsPlaying(string name) => playing == name;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The state last asked for by Play, by name or by number.</summary>
        public string state { get; private set; }
        /// <summary>
        /// In this stub Play only records the state name; Unity's Animator moves to that state in
        /// its controller.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void Play(int stateNameHash) => state = stateNameHash.ToString();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    /// <summary>Moves straight to its destination at its speed, each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;
        public float remainingDistance => target.HasValue ? Vector3.Distance(transform.position, target.Value) : 0f;
        public Vector3 destination => target ?? transform.position;
        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            return true;
        }
        void Update()
        {
            if (target.HasValue)
                transform.position = Vector3.MoveTowards(transform.position, target.Value, speed * Time.deltaTime);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader in this stub; Unity returns null when no shader by that name
        /// exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Shader shader;
        public Color color = Color.white;
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 offset) ? offset : default;
    }

    public class Renderer : Behaviour
    {
        Material ownMaterial;
        /// <summary>
        /// The first read makes a blank white Material; Unity's material getter instead returns a
        /// per-renderer copy of the shared material.
        /// </summary>
        public Material material { get => ownMaterial ??= new Material(); set => ownMaterial = value; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public int vertexCount => vertices.Length;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public float drag;
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>What the host hands to OnCollisionEnter.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = { new ContactPoint() };
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode { Wrap, Overflow }

    public class Text : Behaviour
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public GameObject selectedObject { get; set; }
    }
}
