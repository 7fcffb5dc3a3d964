// Stand-in for the Unity engine's rendering, audio and animation components: nothing is drawn or
// heard. Visibility is whether a renderer lies in the main camera's view; a played clip is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public bool isVisible { get; internal set; }
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount { get { return positions.Length; } }
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    [RequireComponent(typeof(Renderer))]
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        const float pixelHeight = 1080f;
        public float orthographicSize = 5f, aspect = 16f / 9f;

        /// <summary>The enabled camera on the object tagged MainCamera.</summary>
        public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }

        /// <summary>Screen pixels (0,0 at the bottom left, 1080 high) to a ray along z through the orthographic view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = 2f * orthographicSize;
            Vector3 c = transform.position;
            return new Ray(new Vector3(c.x + (position.x / pixelHeight - aspect / 2f) * h, c.y + (position.y / pixelHeight - 0.5f) * h, c.z), Vector3.forward);
        }

        /// <summary>Sends OnBecameVisible / OnBecameInvisible where a renderer came into or left the main camera's view.</summary>
        internal static void CheckVisibility()
        {
            Camera cam = main;
            foreach (Renderer r in Engine.Live().SelectMany(g => g.components.OfType<Renderer>()).ToArray())
            {
                Vector3 d = cam ? r.transform.position - cam.transform.position : Vector3.zero;
                bool seen = cam && Math.Abs(d.x) <= cam.orthographicSize * cam.aspect && Math.Abs(d.y) <= cam.orthographicSize;
                if (seen == r.isVisible) continue;
                r.isVisible = seen;
                Engine.Dispatch(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }
    }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Played(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { Played(shot); }
        static void Played(AudioClip c) { if (c) Debug.Log("sound " + c.name); }
    }

    /// <summary>Holds its parameters; a trigger reads back as a bool until it is set false.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetTrigger(string name) { parameters[name] = 1f; }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return GetFloat(name) != 0f; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out float v) ? v : 0f; }
    }
}
