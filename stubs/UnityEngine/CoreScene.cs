// Stand-in for Unity's scenes, Resources (data files, text views and blank art placeholders), PlayerPrefs,
// Application, Debug, Screen, assets and inspector attributes. Not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public partial struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>Scenes are not written here, so a loaded scene is empty: the load destroys every object not kept by
    /// DontDestroyOnLoad and makes the named scene active; the host builds the scene's objects on sceneLoaded.</summary>
    public static partial class SceneManager
    {
        private static string active = "Main";
        private static string pending;
        private static AsyncOperation pendingOp;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        public static void LoadScene(string sceneName)
        {
            // The load runs in ProcessPending at the end of the current Step, after LateUpdate.
            // Unity's LoadScene completes in the following frame. sceneLoaded always receives
            // Single here.
            pending = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        internal static void ProcessPending()
        {
            if (pending == null)
            {
                return;
            }
            string name = pending;
            AsyncOperation op = pendingOp;
            pending = null;
            pendingOp = null;
            foreach (GameObject g in GameObject.all.ToArray())
            {
                if (!g.destroyed && g.transform.parent == null && !g.keptOnLoad)
                {
                    g.DestroyNow();
                }
            }
            active = name;
            Debug.Log("[Scene] loaded " + name);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            op?.Finish();
        }

        internal static void ResetScenes()
        {
            sceneLoaded = null;
            active = "Main";
            pending = null;
            pendingOp = null;
        }
    }
}

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> onCompleted;

        public bool isDone { get; private set; }

        public float progress
        {
            // Progress jumps straight from 0 to 1. Unity reports intermediate loading progress, up
            // to 0.9 before activation.
            get { return isDone ? 1f : 0f; }
        }

        /// <summary>Raised on the frame after the load, as Unity does.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                // A handler added after Finish has fired is never called. Unity calls it at once
                // when the operation is already done.
                onCompleted += value;
            }
            remove
            {
                onCompleted -= value;
            }
        }

        internal void Finish()
        {
            isDone = true;
            Action fire = null;
            fire = () =>
            {
                Engine.FrameStarting -= fire;
                onCompleted?.Invoke(this);
            };
            Engine.FrameStarting += fire;
        }
    }

    public partial class TextAsset : Object
    {
        public string text { get; internal set; }

        public byte[] bytes { get; internal set; }
    }

    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs. Unity's CreateInstance also sends Awake and OnEnable to
            // the new object.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public sealed partial class Sprite : Object
    {
    }

    public sealed partial class AudioClip : Object
    {
        public float length
        {
            // Always 0 in this stub, whereas Unity gives the clip's duration in seconds.
            get { return 0f; }
        }
    }

    public partial class Material : Object
    {
    }

    /// <summary>Loads from the Resources folder beside the program (or GAME_RESOURCES): TextAsset from .json/.txt/.bytes,
    /// GameObject from a .prefab view, any other asset type as a blank placeholder named after the path.</summary>
    public static partial class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string root
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found))
            {
                return found;
            }
            Object result = null;
            string file = Path.Combine(root, path);
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".prefab"))
            {
                result = ViewLoader.Load(file + ".prefab", Path.GetFileName(path));
            }
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                // Only these three extensions are read. Unity also imports files such as .csv,
                // .xml, .html and .yaml as TextAsset.
                string data = new[] { ".json", ".txt", ".bytes" }.Select(e => file + e).FirstOrDefault(File.Exists);
                if (data != null)
                {
                    result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(data), bytes = File.ReadAllBytes(data) };
                }
            }
            else if (type != typeof(GameObject) && type.GetConstructor(Type.EmptyTypes) != null || type == typeof(Sprite) || type == typeof(AudioClip))
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(path);
            }
            cache[key] = result;
            return result;
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }
    }

    /// <summary>
    /// The view format (.prefab), plain text, one GameObject a line:
    ///   Name: ComponentType, ComponentType
    ///     Child: ComponentType
    ///     -InactiveChild
    /// Two spaces of indent a level; a leading '-' marks an object that starts inactive; component types are engine or
    /// game types by class name (or full name). Every object gets a RectTransform. The result is an asset: it is never
    /// awake or updated itself, only its Instantiate'd copies are.
    /// </summary>
    internal static class ViewLoader
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file, string rootName)
        {
            List<GameObject> stack = new List<GameObject>();
            GameObject root = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                bool inactive = line.StartsWith("-");
                line = line.TrimStart('-');
                int colon = line.IndexOf(':');
                string name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                GameObject g = new GameObject(name, true);
                g.AddComponentSilently(typeof(RectTransform));
                if (colon >= 0)
                {
                    foreach (string t in line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                    {
                        g.AddComponentSilently(Find(t));
                    }
                }
                g.active = !inactive;
                if (depth == 0)
                {
                    root = g;
                }
                else
                {
                    Transform p = stack[depth - 1].transform;
                    g.transform.parentTransform = p;
                    p.children.Add(g.transform);
                }
                stack.RemoveRange(Math.Min(depth, stack.Count), stack.Count - Math.Min(depth, stack.Count));
                stack.Add(g);
            }
            return root;
        }

        private static Type Find(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
                    .OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault();
                types[name] = type ?? throw new InvalidOperationException("Unknown component type in view: " + name);
            }
            return type;
        }
    }

    /// <summary>Saved to PlayerPrefs.json in Application.persistentDataPath.</summary>
    public static partial class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every SetString writes the file immediately. Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Unload()
        {
            values = null;
        }
    }

    public static partial class Application
    {
        /// <summary>URLs the game asked to open, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static bool isQuitRequested { get; private set; }

        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData"); }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static void OpenURL(string url)
        {
            // The URL is only recorded and logged; nothing is opened, unlike Unity.
            openedUrls.Add(url);
            Debug.Log("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            // No exit follows: the flag is set, OnApplicationQuit is sent right away and the loop
            // keeps running. A Unity player would shut down.
            isQuitRequested = true;
            Debug.Log("[Application] Quit");
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    Engine.Call(mb, "OnApplicationQuit", null);
                }
            }
        }

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        internal static void ResetState()
        {
            openedUrls.Clear();
            isQuitRequested = false;
        }
    }

    public static partial class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static partial class Screen
    {
        /// <summary>
        /// The screen size is a fixed 1080 by 1920 portrait size. Unity returns the current window
        /// or display size in pixels.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, whereas Unity's HeaderAttribute keeps it in a public header
        /// field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute
    {
        public MultilineAttribute(int lines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }
}
