// Stand-ins for the outside code the scripts call: Standard Assets' CrossPlatformInputManager (reads
// the engine's Input), Steamworks' overlay callback and SteamManager (the Steam client is a host
// that isn't here: the host posts the overlay events), and the PixelCamera package's camera.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

namespace Steamworks
{
    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    public class Callback<T>
    {
        static readonly List<Action<T>> handlers = new List<Action<T>>();

        public static Callback<T> Create(Action<T> handler)
        {
            handlers.Add(handler);
            return new Callback<T>();
        }

        /// <summary>Host side: the client delivers an event to the kept handlers whose objects still exist.</summary>
        public static void Post(T value)
        {
            foreach (Action<T> h in handlers.ToArray())
                if (!(h.Target is UnityEngine.Object o) || o) h(value);
        }
    }
}

/// <summary>Initialized once one is awake in the scene.</summary>
public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    public static bool Initialized { get { return instance; } }
    void Awake() { instance = this; }
}

namespace PixelCamera
{
    public class PixelCamera : MonoBehaviour
    {
        public string[] shaders = { "Pixel", "Dither", "Scanlines" };
        public int usedShader;
        public void CycleUsedShader() { usedShader = (usedShader + 1) % shaders.Length; }
    }
}
