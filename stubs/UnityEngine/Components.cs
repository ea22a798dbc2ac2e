// Stand-in for the Unity engine's built-in components and assets: cameras, 2D colliders and
// bodies (no physics simulation: contact messages come from the host), sound, animation and
// sprites as state only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.alive && go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        Vector3 Extent { get { return new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1); } }

        /// <summary>
        /// Treats every camera as orthographic and ignores its rotation; Unity also handles
        /// perspective and rotated cameras.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x * 2 - 1) * Extent.x, c.y + (p.y * 2 - 1) * Extent.y, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / Extent.x + 1) / 2 * Screen.width, ((p.y - c.y) / Extent.y + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }

    /// <summary>Forces change the velocity; the engine moves a body that is not kinematic each
    /// fixed step. Nothing else is simulated.</summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        /// <summary>
        /// Mass is ignored, as if every body weighed one; Unity divides the force by the body's
        /// mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Vector2 relativeVelocity;
        public Collision2D(Collider2D collider, Vector2 relativeVelocity) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>The enabled colliders on active objects whose position lies within the radius.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            var found = new List<Collider2D>();
            // Only the object's position is tested; Unity tests each collider's shape against the
            // circle.
            foreach (GameObject go in Engine.objects)
                if (go.alive && !go.destroyed && go.activeInHierarchy && ((Vector2)go.transform.position - point).magnitude <= radius)
                    foreach (Component c in go.components)
                        if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) found.Add((Collider2D)c);
            return found.ToArray();
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Plays and records nothing here, unlike Unity, which plays the clip once on the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class Renderer : Component { public string sortingLayerName = "Default"; }
    public class SpriteRenderer : Renderer { public Color color = Color.white; public Sprite sprite; }
    public class Sprite : Object { }
    public class ParticleSystem : Component { }
    public class Texture : Object { }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    public class Font : Object { public string[] fontNames = new string[0]; }

    public static class Gizmos
    {
        /// <summary>Nothing is drawn here.</summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum SystemLanguage { Chinese, English, French, ChineseSimplified }
}
