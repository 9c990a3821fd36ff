// Stand-in for the Unity engine (not the engine itself): camera, renderers, art and sound, kept as state only.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public Color backgroundColor;

        public static Camera main => Engine.Running.OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>A 1280 x 720 screen, orthographic size 5: 72 pixels a unit around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 pixel) =>
            transform.position + new Vector3((pixel.x - 640) / 72, (pixel.y - 360) / 72, 0);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Renderer
    {
        Material own;

        /// <summary>This renderer's own material.</summary>
        public Material material => own ??= new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class ParticleSystem : Component { }

    public class AudioSource : Component
    {
        public static AudioClip lastPlayed;

        /// <summary>
        /// Plays nothing and only records the clip, unlike Unity, which plays it at the given
        /// point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => lastPlayed = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
