// Stand-in for the Unity engine's built-in components and assets (UnityEngine: Camera, Light, Animator,
// Rigidbody, Collider, CapsuleCollider, Collision, AudioSource, AudioClip, Sprite; UnityEngine.UI: Button,
// Image; UnityEngine.Events: UnityAction, UnityEvent). Not Unity's code: plain replacements written from
// what src/ calls. Nothing is rendered or simulated: physics messages come from the host.
using System.Collections.Generic;

namespace UnityEngine
{
    // Projects orthographically onto the Screen, centred on the camera.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float pixels = Screen.height / (2 * orthographicSize);
            return new Vector3(Screen.width / 2f + local.x * pixels, Screen.height / 2f + local.y * pixels, local.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    // Keeps its parameters and the state last played.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string playing { get; private set; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void Play(string stateName) => playing = stateName;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;

        public void Stop() { }

        public void PlayOneShot(AudioClip clip) => Host.Write("Sound: " + clip.name + " at pitch " + pitch);

        // A temporary object plays the clip and goes when it ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            GameObject player = new GameObject("One shot audio");
            player.transform.position = position;
            AudioSource source = player.AddComponent<AudioSource>();
            source.volume = volume;
            source.PlayOneShot(clip);
            Destroy(player, clip.length);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
