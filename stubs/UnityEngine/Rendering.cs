// Stand-in for the Unity engine: cameras, renderers, textures, sprites, particles and the animator.
// The plain renderer draws nothing: a camera's Render fills its target with its background color.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public RenderTexture targetTexture;

        public static Camera main =>
            Engine.Components(false).OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        float HalfHeight => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)pixelWidth / pixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = local.z, h = HalfHeight * (Math.Abs(z) < 1e-6f ? 1e-6f : z);
            return new Vector3((local.x / (h * Aspect) + 1) / 2 * pixelWidth, (local.y / h + 1) / 2 * pixelHeight, z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight * v.z;
            return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * h * Aspect, (v.y * 2 - 1) * h, v.z);
        }

        public void Render()
        {
            // With no target texture this returns without drawing, whereas Unity renders the
            // camera to the screen.
            if (targetTexture == null) return;
            for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
        }
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get => on; set => on = value; }
        internal override bool IsOn => on;
        /// <summary>
        /// True whenever the renderer is enabled and its object active, whereas Unity reports
        /// whether any camera actually sees the renderer.
        /// </summary>
        public bool isVisible => on && gameObject.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public Texture() { assets.Add(this); }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mipChain arguments are ignored: every texture stores one Color per pixel,
        /// with no mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; name = "";
            pixels = new Color[width * height];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt == null) { Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame."); return; }
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < rt.width && sy < rt.height && dx < width && dy < height) pixels[dy * width + dx] = rt.pixels[sy * rt.width + sx];
                }
        }
        /// <summary>
        /// Does nothing, because pixels are read straight from the array; Unity uploads them to the
        /// GPU here.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToJPG() => EncodeToJPG(75);
        public byte[] EncodeToJPG(int quality)
        {
            var rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x]; // Unity's rows run bottom-up
                    int i = (y * width + x) * 3;
                    rgb[i] = Byte(c.r); rgb[i + 1] = Byte(c.g); rgb[i + 2] = Byte(c.b);
                }
            using var stream = new MemoryStream();
            new ImageWriter().WriteJpg(rgb, width, height, ColorComponents.RedGreenBlue, stream, quality);
            return stream.ToArray();
        }
        static byte Byte(float f) => (byte)Mathf.Clamp(Mathf.RoundToInt(f * 255), 0, 255);
    }

    public class RenderTexture : Texture
    {
        internal Color[] pixels;
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width; this.height = height; name = "";
            pixels = new Color[width * height];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; }
        /// <summary>A host call: a named blank sprite, the placeholder for the game's art.</summary>
        public Sprite(string name, Texture2D texture = null) { this.name = name; this.texture = texture; assets.Add(this); }
    }


    public class ParticleSystem : Component
    {
        public float duration = 5, startLifetime = 5;
        public bool loop;
        internal bool emitting = true;
        float playedAt = float.NegativeInfinity;
        bool stopped = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
        public struct MainModule
        {
            internal ParticleSystem system;
            public float duration => system.duration;
            public bool loop { get => system.loop; set => system.loop = value; }
        }
        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        public void Play() { playedAt = Time.time; stopped = false; }
        public void Stop() { stopped = true; }
        public bool isPlaying => !stopped && (loop || Time.time - playedAt < duration + startLifetime);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Parameters by name, as the animator controller would hold them.</summary>
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Any name is stored as given; Unity warns about a parameter the controller does not
        /// define.
        /// </summary>
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// No state machine reads these values, and a trigger stays true here, whereas Unity resets
        /// it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        /// <summary>
        /// Gives an estimate of four bytes per texture pixel, and zero for any other object,
        /// whereas Unity measures the memory actually used.
        /// </summary>
        public static int GetRuntimeMemorySize(Object o) => o is Texture t ? t.width * t.height * 4 : 0;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    // Stand-in for the Unity engine's standard assets: only named in using lines.
    internal static class CrossPlatformInputStandIn { }
}

namespace UnityStandardAssets.ImageEffects
{
    // Stand-in for the Unity engine's standard assets: only named in using lines.
    internal static class ImageEffectsStandIn { }
}
