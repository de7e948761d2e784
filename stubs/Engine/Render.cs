// Stand-in for Unity's renderer and devices: Camera (main, allCameras, depth, rect, screen to world
// point), textures and render textures that keep their sizes and draw nothing, Graphics.Blit,
// Sprite, Font, Renderer (MeshRenderer, SpriteRenderer) keeping enabled, CanvasGroup,
// AudioSource, AudioListener, and AndroidJavaClass/Object as a device that
// is not there (calls do nothing, Call<T> answers default).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get
            {
                return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
                    .SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
            }
        }

        /// <summary>
        /// As an orthographic camera: the screen spans 2 * orthographicSize world units in height,
        /// and z is the distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 local = new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
        }

        /// <summary>
        /// Each frame, the behaviours on a rendering camera get OnRenderImage with screen-sized
        /// render textures.
        /// </summary>
        internal static void RenderAll()
        {
            foreach (Camera cam in allCameras.OrderBy(c => c.depth))
            {
                RenderTexture src = null, dest = null;
                foreach (MonoBehaviour mb in cam.GetComponents<MonoBehaviour>())
                {
                    if (!mb.enabled || !mb.awoken)
                        continue;
                    src = src ?? new RenderTexture(Screen.width, Screen.height, 24);
                    dest = dest ?? new RenderTexture(Screen.width, Screen.height, 24);
                    EngineLoop.Send(mb, "OnRenderImage", src, dest);
                }
            }
        }
    }

    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// ReadPixels copies nothing in this stub, unlike Unity, which reads the active render
        /// target into the texture, so a captured texture stays blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// Blit copies nothing in this stub, unlike Unity, which draws the source into dest, so
        /// dest keeps whatever it held before.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Behaviour
    {
        float m_alpha = 1f;

        public float alpha
        {
            get { return m_alpha; }
            set { m_alpha = Mathf.Clamp01(value); }
        }

        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Play makes no sound in this stub, unlike Unity, which plays the source's clip.
        /// </summary>
        public void Play() { }

        public void Stop() { }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }
    }
}
