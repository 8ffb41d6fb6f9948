// Stand-in for the Unity engine's built-in components and assets that the scripts use: Camera,
// AudioSource and AudioClip (a sound that plays prints "sound: NAME", its clip's name or else its
// object's), Animation, Animator, NavMeshAgent (moves straight at its destination), Renderer,
// Material, Texture, Sprite, colliders and ray hits, Debug and Application.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        void Awake() { if (playOnAwake && clip) Play(); }

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + (clip ? clip.name : name));
        }

        public void Pause() { isPlaying = false; }

        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        internal string playing;

        public void CrossFade(string animation, float fadeLength) { playing = animation; }

        public bool IsPlaying(string animation) { return playing == animation; }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasTarget, stopped;
        public float speed = 3.5f;
        public float stoppingDistance;

        public Vector3 destination
        {
            get { return hasTarget ? target : transform.position; }
            set { target = value; hasTarget = true; }
        }

        public void Stop() { stopped = true; }

        public void Resume() { stopped = false; }

        internal void Move(float seconds)
        {
            if (!hasTarget || stopped) return;
            Vector3 way = target - transform.position;
            float left = Vector3.Distance(target, transform.position) - stoppingDistance;
            if (left <= 0) return;
            float step = System.Math.Min(speed * seconds, left);
            transform.position = transform.position + way.normalized * step;
        }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        Renderer owner;

        /// <summary>Like Unity's, each renderer gets its own copy of the material when it is first read.</summary>
        public Material material
        {
            get
            {
                if (owner != this) { shared = new Material { name = shared.name, mainTexture = shared.mainTexture }; owner = this; }
                return shared;
            }
        }
    }

    public class Collider : Component
    {
        internal virtual float radius { get { return 0.5f; } }
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2;

        /// <summary>
        /// This stub takes a capsule's radius as half its height, which is 1 for the default height
        /// of 2, unlike Unity's CapsuleCollider, which has its own radius.
        /// </summary>
        internal override float radius { get { return height / 2; } }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Each active collider on a layer in the mask counts as a sphere around its object.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.ActiveObjects())
            {
                Collider c = go.GetComponent<Collider>();
                if (!c || (layerMask & (1 << go.layer)) == 0) continue;
                Vector3 toCentre = go.transform.position - origin;
                float along = Vector3.Dot(toCentre, d);
                float missBy = toCentre.sqrMagnitude - along * along;
                float r = c.radius;
                if (missBy > r * r) continue;
                float half = (float)System.Math.Sqrt(r * r - missBy);
                // Every collider counts as a sphere of that radius and is hit when it overlaps the
                // segment from origin to maxDistance, whereas Unity tests the real collider
                // shapes.
                if (along + half >= 0 && along - half <= maxDistance) hits.Add(new RaycastHit { transform = go.transform, collider = c });
            }
            return hits.ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { System.Console.WriteLine("url: " + url); }
    }
}
