// Stands in for the Unity engine: the built-in components, attributes and the UI text.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>Moved by its velocity each physics step unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class Light : Behaviour { }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    /// <summary>Plays while enabled on an active object.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying => enabled && gameObject.activeInHierarchy;
    }

    public class Sprite : Object { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
