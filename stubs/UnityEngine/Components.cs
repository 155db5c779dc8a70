// Stand-in for the Unity engine's built-in components: AudioSource, Camera, Skybox, MeshRenderer
// and Collider. Nothing is drawn or heard; they keep what the scripts set.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float minDistance = 1;
        public float maxDistance = 500;

        public bool isPlaying { get; private set; }

        /// <summary>Without a clip nothing plays.</summary>
        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    /// <summary>An orthographic camera.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1;

        /// <summary>The camera named "Main Camera".</summary>
        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();

        /// <summary>Pixels from the bottom left; orthographicSize is half the view's height.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            return new Vector3((d.x / width + 0.5f) * Screen.width, (d.y / height + 0.5f) * Screen.height, d.z);
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Collider : Behaviour { }
}
