// Stand-in for the Unity engine's built-in components (UnityEngine): plain physics with boxes,
// gravity and enter messages, and audio, animation, particles, camera and canvas keeping the state
// that the scripts set. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r)
                        return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
    }

    public class Collision { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            // Non-kinematic bodies only fall and move by their velocity. Unlike in Unity, nothing
            // pushes them out of solid colliders.
            foreach (Rigidbody r in Live<Rigidbody>().Where(r => !r.isKinematic))
            {
                r.velocity += gravity * dt;
                r.transform.position += r.velocity * dt;
            }
            var boxes = Live<BoxCollider>().Where(b => b.enabled).Select(b => (b, body: b.attachedRigidbody, box: new Box(b))).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var enter = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if ((a.body == null && b.body == null) || a.body == b.body || !a.box.Overlaps(b.box))
                        continue;
                    now.Add((a.b, b.b));
                    if (!_touching.Contains((a.b, b.b)))
                        enter.Add((a.b, b.b));
                }
            _touching = now;
            foreach (var (a, b) in enter)
            {
                if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                    continue;
                bool trigger = a.isTrigger || b.isTrigger;
                // A solid contact sends OnCollisionEnter whenever either collider has a body, even
                // a kinematic one meeting a static collider, which gives no collision message in
                // Unity; the Collision passed here also carries no contact data.
                Send(a, b, trigger);
                Send(b, a, trigger);
            }
        }

        static void Send(Collider self, Collider other, bool trigger)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                if (trigger)
                    Engine.Call(m, "OnTriggerEnter", other);
                else
                    Engine.Call(m, "OnCollisionEnter", new Collision());
        }

        static IEnumerable<T> Live<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).Where(c => !c._destroyed).ToList();

        // An oriented box in world space.
        struct Box
        {
            Vector3 c, h;
            Vector3[] axes;

            public Box(BoxCollider b)
            {
                Transform t = b.transform;
                Quaternion r = t.rotation;
                Vector3 s = t.lossyScale;
                c = t.TransformPoint(b.center);
                h = new Vector3(Math.Abs(b.size.x * s.x) / 2, Math.Abs(b.size.y * s.y) / 2, Math.Abs(b.size.z * s.z) / 2);
                axes = new[] { r * new Vector3(1, 0, 0), r * new Vector3(0, 1, 0), r * new Vector3(0, 0, 1) };
            }

            float Radius(Vector3 axis) => h.x * Math.Abs(Vector3.Dot(axes[0], axis)) + h.y * Math.Abs(Vector3.Dot(axes[1], axis)) + h.z * Math.Abs(Vector3.Dot(axes[2], axis));

            // Separating axis test over the 15 candidate axes.
            public bool Overlaps(Box o)
            {
                Vector3 d = o.c - c;
                if (d.magnitude > h.magnitude + o.h.magnitude)
                    return false;
                var candidates = new List<Vector3>(axes.Concat(o.axes));
                foreach (Vector3 a in axes)
                    foreach (Vector3 b in o.axes)
                        candidates.Add(Vector3.Cross(a, b));
                foreach (Vector3 axis in candidates)
                {
                    if (axis.magnitude < 1e-5f)
                        continue;
                    if (Math.Abs(Vector3.Dot(d, axis)) > Radius(axis) + o.Radius(axis) + 1e-5f)
                        return false;
                }
                return true;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool _playing;
        public AudioClip clip { get; set; }
        public bool isPlaying => _playing && isActiveAndEnabled;
        // A disabled source does not play, as in Unity.
        public void Play() => _playing = isActiveAndEnabled;
        /// <summary>
        /// The time is ignored and the source plays at once, unlike Unity, which starts it at that
        /// DSP time.
        /// </summary>
        public void PlayScheduled(double time) => Play();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _parameters[name] = value;
        public bool GetBool(string name) => _parameters.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// The trigger stays set until something overwrites it, while Unity resets a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => _parameters[name] = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only this system is marked as playing; Unity's Play() also plays child systems by
        /// default.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
                foreach (Transform c in transform._children)
                    c.GetComponent<ParticleSystem>()?.Stop(true);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    // A GET request, made at once; yielding it waits a frame.
    public class WWW
    {
        public string error { get; private set; }
        public WWW(string url)
        {
            try { new HttpClient().GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception e) { error = e.Message; }
        }
    }
}
