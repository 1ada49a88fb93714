// Stand-in for small UnityEngine parts: Gizmos and GUI (nothing is drawn), JsonUtility (on System.Text.Json, fields
// only, like Unity), AndroidJavaObject (calls are recorded, no Java), SpriteAtlas, SortingGroup, and the namespaces
// the game imports without using. Not the real engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        // What was drawn since the last reset: the two ends and the color.
        public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        static Gizmos()
        {
            Engine.Resetting += lines.Clear;
        }

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }

    public class GUI
    {
        // Immediate-mode GUI is never shown here, so no button is ever clicked.
        public static bool Button(Rect position, string text) => false;
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        // Unity serializes public fields and [SerializeField] ones (not properties, static, readonly or [NonSerialized]).
        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            info.Properties.Clear();
            for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    p.Get = f.GetValue;
                    p.Set = f.SetValue;
                    info.Properties.Add(p);
                }
            }
        }
    }

    public class AndroidJavaObject
    {
        // Every construction and call, in order: the Java class, the method ("<init>" for a construction) and the arguments.
        public static readonly List<(string className, string methodName, object[] args)> calls = new List<(string, string, object[])>();

        static AndroidJavaObject()
        {
            Engine.Resetting += calls.Clear;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            calls.Add((className, "<init>", args));
        }

        private AndroidJavaObject(string className, bool returned)
        {
            this.className = className;
        }

        public string className { get; }

        public void Call(string methodName, params object[] args) => calls.Add((className, methodName, args));

        // Object results are new Java objects; other results are the type's default.
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add((className, methodName, args));
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("java.lang.Object", true);
            }
            return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        // Every request gives a blank placeholder sprite named after it.
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}

namespace UnityEngine.Networking
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class NamespacePlaceholder
    {
    }
}
