// Stand-in for the Unity engine: textures, sprites and sounds loaded from the Resources folder beside
// the program, the renderer's material, the audio source, and a camera looking straight down.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        /// <summary>The placeholder image at Resources/PATH.png as a Texture, else null.</summary>
        public static Object Load(string path)
        {
            return Load<Texture>(path);
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                return null;
            }
            return new T { name = path };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = new Color(1f, 1f, 1f);
    }

    /// <summary>Each renderer has a material of its own.</summary>
    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Prints the clip's name.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            Engine.Output.WriteLine("♪ " + clip.name);
        }
    }

    /// <summary>
    /// A camera at its object's position looking straight down at the table: a screen point of
    /// pixelWidth by pixelHeight maps to the table point that lies its depth below the camera,
    /// focalLength pixels making one unit at a depth of one.
    /// </summary>
    public class Camera : Behaviour
    {
        public float pixelWidth = 600;
        public float pixelHeight = 1000;
        public float focalLength = 500;

        public static Camera main
        {
            get
            {
                GameObject o = Engine.Objects.Find(c => c.activeInHierarchy && c.GetComponent<Camera>() != null);
                return o?.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float s = p.z / focalLength;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (p.x - pixelWidth / 2) * s, eye.y - p.z, eye.z + (p.y - pixelHeight / 2) * s);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 eye = transform.position;
            float s = (eye.y - p.y) / focalLength;
            return new Vector3(pixelWidth / 2 + (p.x - eye.x) / s, pixelHeight / 2 + (p.z - eye.z) / s, eye.y - p.y);
        }
    }
}
