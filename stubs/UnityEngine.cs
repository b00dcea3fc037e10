// Stand-in for the Unity engine: only what src/ and the start use.

namespace UnityEngine
{
    public class Object
    {
        internal static GameObject scene = new("", null);
        public static T FindObjectOfType<T>() where T : class => scene.GetComponentInChildren<T>();
        /// <summary>
        /// Unity destroys at frame end; this only detaches the object from its parent, leaving it
        /// usable.
        /// </summary>
        public static void Destroy(GameObject obj) => obj?.transform.parent.children.Remove(obj.transform);

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)", parent);
            foreach (var component in original.components) copy.Add((Component)component.MemberwiseClone());
            foreach (var child in original.transform.children) Instantiate(child.gameObject, copy.transform).name = child.gameObject.name;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal List<Component> components = new();
        /// <summary>
        /// Unity gives new objects a plain Transform; here each gets a RectTransform.
        /// </summary>
        public GameObject(string name, Transform parent) { this.name = name; transform = new RectTransform { gameObject = this, parent = parent ?? scene?.transform }; transform.parent?.children.Add(transform); }
        public static GameObject Find(string path) => scene.transform.Find(path)?.gameObject;
        public T AddComponent<T>() where T : Component, new() => Add(new T());
        internal T Add<T>(T component) where T : Component { component.gameObject = this; components.Add(component); return component; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        internal Transform parent;
        public Transform Find(string path) => path.Split('/').Aggregate(this, (at, name) => at?.children.FirstOrDefault(child => child.gameObject.name == name));
    }

    public class RectTransform : Transform { public Vector2 sizeDelta; }
    /// <summary>
    /// Unity steps a coroutine per frame or yielded wait; this runs it to the end at once.
    /// </summary>
    public class MonoBehaviour : Component { public void StartCoroutine(System.Collections.IEnumerator routine) { while (routine.MoveNext()) { } } }
    public class Canvas : Component { }
    public class TextAsset : Object { }
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { }
    public class Sprite : Object { public Texture2D texture; public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture }; }
    public record struct Rect(float x, float y, float width, float height);

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public static Vector2 one => new(1, 1);
        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    }

    public static class JsonUtility { public static T FromJson<T>(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent { UnityAction calls; public void AddListener(UnityAction call) => calls += call; public void Invoke() => calls?.Invoke(); }
}

namespace UnityEngine.UI
{
    public class Button : Component { public Events.UnityEvent onClick = new(); }
    public class Image : Component { public Sprite sprite; public RectTransform rectTransform => (RectTransform)transform; }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
    public class TMP_InputField : UnityEngine.Component { }
}

namespace UnityEngine.Networking
{
    public static class UnityWebRequestTexture { public static UnityWebRequest GetTexture(string uri) => new() { url = uri }; }
    public class DownloadHandlerTexture { public Texture2D texture; }

    public class UnityWebRequest
    {
        public enum Result { ConnectionError, Success }
        public string url;
        public Result result;
        public DownloadHandlerTexture downloadHandler;
        static HttpClient client = new();

        /// <summary>
        /// Unity's version returns an async operation without blocking; this blocks, returns null,
        /// and on any failure keeps result at ConnectionError.
        /// </summary>
        public object SendWebRequest()
        {
            try
            {
                var image = StbImageSharp.ImageResult.FromMemory(client.GetByteArrayAsync(url).Result);
                downloadHandler = new() { texture = new() { width = image.Width, height = image.Height } };
                result = Result.Success;
            }
            catch { }
            return null;
        }
    }
}
