// Stand-in for Unity's UnityEngine.Resources, AssetBundle, TextAsset and ScriptableObject (no engine; see README).
// Resources.Load reads UnityPlayer.ResourcesFolder: a file becomes a TextAsset; a "<path>.prefab" file (JSON: name,
// components [{type, fields}], children) becomes a prefab; a ScriptableObject asset gets the file's bytes in its byte[] field.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(UnityPlayer.ResourcesFolder, path);
            var dir = Path.GetDirectoryName(full);
            var file = !Directory.Exists(dir) ? null : File.Exists(full) ? full
                : Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
            var name = Path.GetFileName(path);
            if (file != null && file.EndsWith(".prefab") && (type == typeof(Object) || type == typeof(GameObject)))
            {
                return Prefab(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null);
            }
            if (file != null && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var asset = ScriptableObject.CreateInstance(type);
                asset.name = name;
                var field = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(f => f.FieldType == typeof(byte[]));
                field.SetValue(asset, File.ReadAllBytes(file));
                return asset;
            }
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            var art = Placeholder(type, name);
            if (art is Texture2D && file != null)
            {
                ((Texture2D)art).LoadImage(File.ReadAllBytes(file));
            }
            return art;
        }

        static GameObject Prefab(JsonElement json, Transform parent)
        {
            var go = new GameObject(json.GetProperty("name").GetString(), new Transform(), true);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            JsonElement list;
            if (json.TryGetProperty("components", out list))
            {
                foreach (var entry in list.EnumerateArray())
                {
                    var typeName = entry.GetProperty("type").GetString();
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                    var component = go.GetComponent(type) ?? go.AddComponent(type);
                    JsonElement fields;
                    if (entry.TryGetProperty("fields", out fields))
                    {
                        foreach (var value in fields.EnumerateObject())
                        {
                            var field = type.GetField(value.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            field.SetValue(component, JsonSerializer.Deserialize(value.Value.GetRawText(), field.FieldType));
                        }
                    }
                }
            }
            if (json.TryGetProperty("children", out list))
            {
                foreach (var child in list.EnumerateArray())
                {
                    Prefab(child, go.transform);
                }
            }
            return go;
        }

        internal static Object Placeholder(Type type, string name)
        {
            type = type == typeof(Texture) ? typeof(Texture2D) : type;
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.Namespace != "UnityEngine" || typeof(Component).IsAssignableFrom(type)
                || type == typeof(GameObject) || type == typeof(Object) || type == typeof(TextAsset) || type == typeof(AssetBundle) || type == typeof(ScriptableObject))
            {
                return null;
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { done = true };
        }
    }

    public class TextAsset : Object
    {
        byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(null)
        {
            assetBundle = bundle;
        }

        public AssetBundle assetBundle { get; private set; }
    }

    public sealed class AssetBundle : Object
    {
        readonly System.Collections.Generic.List<Object> loaded = new System.Collections.Generic.List<Object>();

        internal AssetBundle(string name)
        {
            this.name = name;
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(new AssetBundle("bundle"));
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle("bundle");
        }

        public Object mainAsset
        {
            get { return Load(name, typeof(GameObject)); }
        }

        public Object Load(string name, Type type)
        {
            Object o;
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, new Transform(), true);
                o = typeof(Component).IsAssignableFrom(type) ? (Object)go.AddComponent(type) : go;
            }
            else
            {
                o = Resources.Placeholder(type, name);
            }
            if (o != null)
            {
                loaded.Add(o);
            }
            return o;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)Load(name, typeof(T));
        }

        public Object[] LoadAll(Type type)
        {
            var o = Load(name, type);
            return o == null ? new Object[0] : new[] { o };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                loaded.ForEach(UnityPlayer.DestroyNow);
            }
            loaded.Clear();
            destroyed = true;
        }
    }
}
