// A stand-in for the Unity engine, written for this project: sound, art, animation, GUI and
// input. Nothing is drawn or heard; each keeps what it is given, for the run to show as text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioListener : Component
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool ignoreListenerVolume;

        /// <summary>The clip is heard, and kept in Engine.sounds, while an AudioListener is in the scene.</summary>
        public void Play()
        {
            if (clip && FindObjectsOfType<AudioListener>().Length > 0) Engine.sounds.Add(clip.name);
        }
    }

    public class Animation : Component
    {
        /// <summary>The animation playing.</summary>
        public string playing;

        public void CrossFade(string animation) { playing = animation; }
        public void Play(string animation) { playing = animation; }
    }

    public class Renderer : Component
    {
        /// <summary>The texture shown.</summary>
        public Texture texture;

        public Material material { get { return new Material(this); } }
    }

    /// <summary>The material of one renderer.</summary>
    public class Material
    {
        readonly Renderer owner;

        internal Material(Renderer owner) { this.owner = owner; }

        public void SetTexture(string propertyName, Texture value) { owner.texture = value; }
    }

    /// <summary>A beam, drawn once it has its colours.</summary>
    public class LineRenderer : Component
    {
        public Color startColor, endColor;
        public Vector3 start, end;

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

        public void SetPosition(int index, Vector3 position)
        {
            if (index == 0) start = position; else end = position;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum KeyCode { Space, E, Q, LeftShift }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame: each label's text, or its texture's name in brackets.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text) { labels.Add(text); }
        public static void Label(Rect position, Texture image) { labels.Add("[" + image.name + "]"); }
    }

    /// <summary>Answers from what the run says the player holds.</summary>
    public static class Input
    {
        static string[] held = new string[0];
        static float mouseX, mouseY;

        /// <summary>From now on: the keys held, by KeyCode name or "2", and the mouse's motion each frame.</summary>
        public static void Hold(string[] keys, float mouseX, float mouseY)
        {
            held = keys;
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
        }

        public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
        public static bool GetKey(string name) { return Array.IndexOf(held, name) >= 0; }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
        }
    }
}
