// Stand-in for the Unity engine (UnityEngine.dll, Unity 4 API), not Unity itself: the built-in
// components, physics, GUI, input, time and application calls that the scripts in src/ use, kept plain.
// Nothing is rendered or played: sounds, animations and levels go to Engine.log, GUI to Engine.screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum QueueMode { CompleteOthers, PlayNow }
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // Named placeholder clips with a length; nothing is played.
    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUISkin : Object { }

    public class Material : Object
    {
        public Color color;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public int layer;
        public WrapMode wrapMode;
        public float length => clip.length;

        // Blending bones is the renderer's work, which this stand-in does not do.
        public void AddMixingTransform(Transform mix) { }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        public void CrossFadeQueued(string name, float fadeLength, QueueMode mode) => Play(name);
        public void PlayQueued(string name, QueueMode mode) => Play(name);

        void Play(string name)
        {
            if (playing != name) Engine.Log($"animation {this.name} {name}");
            playing = name;
        }

        internal override Component Copy()
        {
            Animation a = (Animation)base.Copy();
            a.states = states.ToDictionary(p => p.Key, p => new AnimationState { clip = p.Value.clip, layer = p.Value.layer, wrapMode = p.Value.wrapMode });
            return a;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float end;

        public bool isPlaying => clip != null && (loop || Time.time < end);

        public void Play()
        {
            if (clip == null) return;
            end = Time.time + clip.length;
            Engine.Log($"sound {name} {clip.name}");
        }

        public void PlayOneShot(AudioClip shot)
        {
            if (shot != null) Engine.Log($"sound {name} {shot.name}");
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();

        // Showing or hiding goes to the log.
        public new bool enabled
        {
            get => base.enabled;
            set
            {
                if (value != base.enabled) Engine.Log((value ? "shown " : "hidden ") + name);
                base.enabled = value;
            }
        }

        internal override Component Copy()
        {
            Renderer r = (Renderer)base.Copy();
            r.material = new Material { color = material.color };
            return r;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    // Moves by its velocity each frame; no gravity and no collisions.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.rigidbody;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) =>
            Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        // The nearest enabled sphere that the ray meets within range; a sphere holding the origin is not met.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float range)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (SphereCollider c in Engine.Live<SphereCollider>())
            {
                Vector3 o = origin - c.transform.position;
                float b = Vector3.Dot(o, d), inside = Vector3.Dot(o, o) - c.radius * c.radius;
                if (inside <= 0 || b * b < inside) continue;
                float t = -b - MathF.Sqrt(b * b - inside);
                if (t < 0 || t > range) continue;
                range = t;
                hit.collider = c;
                hit.point = origin + d * t;
                hit.normal = (hit.point - c.transform.position).normalized;
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => (Camera)GameObject.FindWithTag("MainCamera")?.GetComponent(typeof(Camera));

        // A 60 degree vertical field of view over the screen.
        public Ray ScreenPointToRay(Vector3 point)
        {
            float k = MathF.Tan(MathF.PI / 6) / (Screen.height / 2f);
            Vector3 local = new Vector3((point.x - Screen.width / 2f) * k, (point.y - Screen.height / 2f) * k, 1);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public class GUITexture : Behaviour
    {
        // In screen pixels, origin bottom-left.
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    // Immediate-mode GUI: rects have their origin top-left; a button is pressed in the frame a touch begins in it.
    public static class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text) => Engine.screen.Add($"\"{text}\"");
        public static void DrawTexture(Rect position, Texture2D image) => Engine.screen.Add($"{image.name} {position}");

        public static bool Button(Rect position, string text)
        {
            Engine.screen.Add($"<{text}>");
            return Input.touches.Any(t => t.phase == TouchPhase.Began
                && position.Contains(new Vector3(t.position.x, Screen.height - t.position.y)));
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets touches and keys for each frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static List<string> keys = new List<string>();
        public static int touchCount => touches.Length;
        public static bool GetKey(string name) => keys.Contains(name);
    }

    public static class Application
    {
        public static int loadedLevel;
        // Host handle: the level (index or name) that LoadLevel asked for, which the host loads after the frame.
        public static object levelToLoad;

        public static void LoadLevel(object level)
        {
            levelToLoad = level;
            Engine.Log($"load level {level}");
        }

        public static void Quit() => Engine.Log("quit");
        public static void OpenURL(string url) => Engine.Log("open " + url);

        // Writes a blank placeholder image: one white pixel.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
            Engine.Log("screenshot " + filename);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Engine.Log($"prefs {key} = {value}");
        }
    }
}
