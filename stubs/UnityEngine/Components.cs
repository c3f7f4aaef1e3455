// Stand-in for UnityEngine's built-in components and assets: renderers, text, camera, 2D colliders, physics bodies,
// meshes, projector, animation, audio (a device stand-in: it prints the clip it plays) and the immediate-mode GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        /// <summary>Host-facing: a blank sprite of a size in world units.</summary>
        public Sprite(string name, float width, float height) { this.name = name; bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0.2f)); }
    }

    public class Font : Object { }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled = true;
        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
        // Reading material gives this renderer its own copy, as in Unity.
        public Material material
        {
            get
            {
                // Unity renames the instanced copy with an " (Instance)" suffix, but here the copy
                // keeps the shared material's name.
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        protected virtual Vector3 LocalSize => Vector3.one;
        public Bounds bounds
        {
            get
            {
                // Unity gives the world-space box around the rotated mesh or sprite. This stub
                // ignores rotation and centres the box on the transform's position, sized as lossy
                // scale times LocalSize.
                Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
        internal override void OnCloned() { instanced = false; }
    }

    public class MeshRenderer : Renderer
    {
        protected override Vector3 LocalSize
        {
            get
            {
                TextMesh t = GetComponent<TextMesh>();
                if (t == null) return Vector3.one;
                string[] lines = (t.text ?? "").Split('\n');
                int longest = 0;
                foreach (string l in lines) longest = Math.Max(longest, l.Length);
                // A glyph is about half as wide as the line is tall.
                return new Vector3(longest * t.characterSize * t.fontSize / 20f, lines.Length * t.characterSize * t.fontSize / 10f, 0);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        protected override Vector3 LocalSize => sprite == null ? Vector3.zero : sprite.bounds.size;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public int fontSize = 10;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Unlike Unity, this stub treats every camera as orthographic and unrotated, so projection
        /// type and camera rotation have no effect on this mapping or on WorldToScreenPoint.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float vx = (p.x / Screen.width - rect.x) / rect.width, vy = (p.y / Screen.height - rect.y) / rect.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (vx - 0.5f) * 2f * orthographicSize * aspect, c.y + (vy - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float vx = (w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, vy = (w.y - c.y) / (2f * orthographicSize) + 0.5f;
            return new Vector3((vx * rect.width + rect.x) * Screen.width, (vy * rect.height + rect.y) * Screen.height, w.z - c.z);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center;
        public Vector2 size = new Vector2(1, 1);
        internal bool Contains(Vector2 p)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = Vector3.Scale(transform.lossyScale, size);
            // Unity's collider test follows the object's rotation, but this stub checks an
            // axis-aligned box only.
            return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2f && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2f;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Unity also finds the other 2D collider shapes and by default skips the Ignore Raycast
        /// layer. This stub finds only enabled box colliders on active objects, whatever their
        /// layer.
        /// </summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var hits = new List<Collider2D>();
            foreach (GameObject g in Engine.SceneObjects)
                if (g.activeInHierarchy)
                    foreach (BoxCollider2D b in g.GetComponents<BoxCollider2D>())
                        if (b.enabled && b.Contains(point)) hits.Add(b);
            return hits.ToArray();
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        /// <summary>Host-facing: a contact with the given object.</summary>
        public Collision(GameObject other) { gameObject = other; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// Unity applies the force to the body, but this empty body moves nothing.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Unity fills this mesh from the combine list, but this empty stub leaves it unchanged.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Unity's mesh getter returns a per-filter copy of the shared mesh, but this stub hands
        /// back the shared mesh itself.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Projector : Behaviour
    {
        public float orthographicSize = 1f;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        /// <summary>Host-facing: work the host does at this time instead of a message (a contact, say).</summary>
        public Action<GameObject> hostAction;
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip(string name, float length, bool loop = false) { this.name = name; this.length = length; this.loop = loop; }
        public AnimationClip Event(float time, string functionName)
        {
            events.Add(new AnimationEvent { time = time, functionName = functionName });
            return this;
        }
        public AnimationClip Event(float time, Action<GameObject> action)
        {
            events.Add(new AnimationEvent { time = time, hostAction = action });
            return this;
        }
    }

    /// <summary>Shared clock of Animator and Animation: plays one clip and sends its events at their times.</summary>
    public abstract class ClipPlayer : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        internal AnimationClip current;
        internal float time;
        internal int generation;

        public void AddClip(AnimationClip clip) => clips.Add(clip);
        internal AnimationClip Find(string name) => clips.Find(c => c.name == name);
        internal void Start(AnimationClip clip)
        {
            current = clip;
            time = -1e-6f;
            generation++;
        }
        internal void Advance(float dt)
        {
            if (current == null) return;
            AnimationClip clip = current;
            int gen = generation;
            float from = time, to = time + dt;
            time = to;
            foreach (AnimationEvent e in clip.events.ToArray())
            {
                if (e.time > from && e.time <= to)
                {
                    if (e.hostAction != null) e.hostAction(gameObject);
                    else gameObject.SendMessage(e.functionName);
                    if (gen != generation || destroyed || go.destroyed) return;
                }
            }
            if (to >= clip.length)
            {
                if (clip.loop) { time = to - clip.length - 1e-6f; if (clip.length <= 0) time = 0; }
                else Finished();
            }
        }
        internal virtual void Finished() { current = null; }
        internal override void OnCloned()
        {
            clips = new List<AnimationClip>(clips);
            current = null;
        }
    }

    public class Animator : ClipPlayer
    {
        /// <summary>Host-facing: the clip played whenever the animator is enabled.</summary>
        public string defaultClip;
        public float playbackTime { get => current == null ? 0 : Math.Max(time, 0); set { if (current != null) time = value; } }
        public void Play(string stateName) { AnimationClip c = Find(stateName); if (c == null) current = null; else Start(c); }
        public void StopPlayback() { }
        /// <summary>
        /// Unity stores the parameter and may trigger transitions, but this stub ignores it, as it
        /// also ignores StopPlayback.
        /// </summary>
        public void SetBool(string name, bool value) { }
        internal override void OnEnableInternal() { if (defaultClip != null) Play(defaultClip); }
        internal override void OnDisableInternal() { current = null; }
    }

    public enum QueueMode { CompleteOthers = 0 }

    public class Animation : ClipPlayer
    {
        List<AnimationClip> queue = new List<AnimationClip>();
        public bool isPlaying => current != null;
        public bool IsPlaying(string name) => current != null && current.name == name;
        public bool Play(string name)
        {
            AnimationClip c = Find(name);
            if (c == null) return false;
            queue.Clear();
            Start(c);
            return true;
        }
        public void PlayQueued(string name) => PlayQueued(name, QueueMode.CompleteOthers);
        public void PlayQueued(string name, QueueMode mode)
        {
            AnimationClip c = Find(name);
            if (c == null) return;
            if (current == null) Start(c);
            else queue.Add(c);
        }
        public void Stop() { current = null; queue.Clear(); }
        internal override void Finished()
        {
            current = null;
            if (queue.Count > 0) { AnimationClip next = queue[0]; queue.RemoveAt(0); Start(next); }
        }
        internal override void OnCloned() { base.OnCloned(); queue = new List<AnimationClip>(); }
        internal override void OnDisableInternal() => Stop();
    }

    public class AudioClip : Object
    {
        /// <summary>Host-facing: a blank clip with a name.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        /// <summary>
        /// In Unity a non-looping clip also reports isPlaying while it sounds, but here only a
        /// looping clip that was played counts.
        /// </summary>
        public bool isPlaying => playing && loop;
        public void Play()
        {
            if (clip == null) return;
            playing = true;
            Engine.Print((loop ? "Music: " : "Sound: ") + clip.name);
        }
        public void Stop()
        {
            if (playing && loop && clip != null) Engine.Print("Music stopped: " + clip.name);
            playing = false;
        }
        public void PlayOneShot(AudioClip c)
        {
            if (c != null) Engine.Print("Sound: " + c.name);
        }
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle textField = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color backgroundColor = Color.white;
        /// <summary>Typed text goes to the field; the host lists the fields drawn each frame.</summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = (text ?? "") + Engine.TakeTypedText();
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            Engine.GuiFields.Add(text);
            return text;
        }
    }
}
