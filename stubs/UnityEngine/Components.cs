// Stand-in for the Unity engine's built-in components, coroutine waits and scene loading.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Uses a fixed half-height of 5 and a half-width of about 8.89 for the 960 by 540
            // screen, and ignores the camera's transform; Unity's version uses the camera's
            // position and projection.
            float height = 5, width = height * Screen.width / Screen.height;
            return new Vector3((position.x / Screen.width * 2 - 1) * width, (position.y / Screen.height * 2 - 1) * height, position.z);
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        internal float fall;

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            float[] a = Box(), b = other.Box();
            return Math.Abs(a[0] - b[0]) < a[2] + b[2] && Math.Abs(a[1] - b[1]) < a[3] + b[3];
        }

        float[] Box()
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new[] { p.x + offset.x * s.x, p.y + offset.y * s.y, Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2 };
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            // Only prints the clip name, and isPlaying then stays true, unlike Unity, where it
            // turns false when the clip ends.
            isPlaying = true;
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal string scene;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.next = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.loading = new AsyncOperation { scene = sceneName };
        }
    }
}
