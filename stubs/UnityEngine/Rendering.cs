// Stand-in for Unity's rendering, animation and audio components. Nothing is drawn or heard: they
// keep their state (sprites, colours, line points, which clip plays and its time, play state).
// Texture2D.LoadImage decodes real PNG/JPG bytes through StbImageSharp.
using System;
using System.Collections;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (go.CompareTag("MainCamera") && cam && cam.isActiveAndEnabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated and returns screen.z unchanged as the
        /// world z; Unity takes z as the distance in front of the camera, so for such a camera its
        /// result has the camera's z plus screen.z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 center = transform.position;
            return new Vector3(center.x + (screen.x - Screen.width / 2f) * unitsPerPixel, center.y + (screen.y - Screen.height / 2f) * unitsPerPixel, screen.z);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>
    /// Pixels are kept bottom row first, as Unity does.
    /// </summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        /// <summary>
        /// mipChain is ignored and no mip levels are made, unlike Unity, which builds a mip chain
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color32[width * height];
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            format = TextureFormat.RGBA32;
            pixels = new Color32[width * height];
            for (int row = 0; row < height; row++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = (row * width + x) * 4;
                    pixels[(height - 1 - row) * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            }
            return true;
        }

        /// <summary>
        /// Coordinates out of range are always clamped to the edge here, while Unity clamps or
        /// repeats them according to the texture's wrap mode, which repeats by default.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f;
            float y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float fx = x - x0;
            float fy = y - y0;
            Color a = Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Lerp(a, b, fy);
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// Empty here; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal bool playing;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float length => clip.length;
    }

    /// <summary>
    /// A clip plays from its state's time and stops (time back to 0) once its length has passed.
    /// Enumerates its states, as Unity's does.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = clip };
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                {
                    if (state.playing)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState state) && state.playing;
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
        }

        public bool Play(string animation)
        {
            if (!states.TryGetValue(animation, out AnimationState target))
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState state in states.Values)
            {
                if (state != target && state.playing)
                {
                    state.playing = false;
                    state.time = 0;
                }
            }
            target.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.playing = false;
                state.time = 0;
            }
        }

        public void Stop(string name)
        {
            if (states.TryGetValue(name, out AnimationState state))
            {
                state.playing = false;
                state.time = 0;
            }
        }

        internal void Tick(float deltaTime)
        {
            if (!enabled)
            {
                return;
            }
            foreach (AnimationState state in states.Values)
            {
                if (state.playing)
                {
                    state.time += deltaTime;
                    if (state.time >= state.clip.length)
                    {
                        state.playing = false;
                        state.time = 0;
                    }
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return stateName == name;
        }
    }

    /// <summary>
    /// Keeps the state last played and the normalized time it was played from.
    /// </summary>
    public class Animator : Behaviour
    {
        AnimatorStateInfo current;

        /// <summary>
        /// Only records the state and its start time: layer is ignored and normalizedTime never
        /// advances afterwards, unlike Unity, which moves it on as the state plays.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            current = new AnimatorStateInfo { stateName = stateName, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return current;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, whereas Unity
        /// clears it when a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
