/*
 * Plain stand-ins for Unity's animation, sound, camera, drawing and art types: they keep the
 * state that the scripts set and make no sound or picture. GL keeps the vertices of the last
 * drawing so they can be read.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        /// <summary>
        /// Raised once a frame, after the updates.
        /// </summary>
        public static CameraCallback onPostRender;
    }

    public class Material : Object
    {
        public bool SetPass(int pass) { return true; }
    }

    public static class GL
    {
        public const int LINES = 1;

        /// <summary>
        /// The vertices drawn in this frame, in pairs for lines.
        /// </summary>
        public static readonly List<Vector3> drawnVertices = new List<Vector3>();

        public static void Begin(int mode) { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { drawnVertices.Add(v); }
        public static void End() { }
    }

    public class Texture2D : Object
    {
        private readonly Color[] pixels;
        private readonly int width;
        private readonly int height;

        /// <summary>
        /// Placeholder art: blank and opaque.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        /// <summary>
        /// Coordinates outside the texture are clamped to its edge.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; }
        public Rect textureRect { get; }
        public Vector4 border { get; }

        public Sprite(string name, Texture2D texture, Rect textureRect, Vector4 border)
        {
            this.name = name;
            this.texture = texture;
            this.textureRect = textureRect;
            this.border = border;
        }
    }

    public class UnityException : System.Exception
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
