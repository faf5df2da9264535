// Stand-in for Unity's UnityEngine.Resources, AssetBundle, TextAsset and ScriptableObject (no engine; see README).
// Resources.Load reads UnityPlayer.ResourcesFolder: a file becomes a TextAsset; a "<path>.prefab" file (JSON: name,
// components [{type, fields}], children; a field {"$ref": "child/path"} names an object of the same tree) becomes a prefab;
// a ScriptableObject asset gets the file's bytes in its byte[] field. An asset bundle's bytes are JSON too:
// {"mainAsset": name, "assets": {name: prefab}, "scenes": {name: [root prefabs]}}; a bundle that is not JSON is blank. An asset that
// is no prefab names its Unity type ({"type": "UnityEngine.Texture2D"}) and is a blank one; fields are read as Unity serializes them.
using System;
using System.Collections.Generic;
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
                // Each call builds a new prefab tree, whereas Unity hands back the same loaded
                // asset object on repeated loads of one path.
                return Build(new[] { JsonDocument.Parse(File.ReadAllText(file)).RootElement }, true)[0];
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
            // When no file is found, a UnityEngine asset type such as Texture2D still gets a blank
            // object here, unlike Unity, where Resources.Load returns null for a path with nothing
            // at it.
            var art = Placeholder(type, name);
            if (art is Texture2D && file != null)
            {
                ((Texture2D)art).LoadImage(File.ReadAllBytes(file));
            }
            return art;
        }

        // Builds prefab trees (assets, outside the scene) or scene roots; fields are set once every tree stands.
        internal static List<GameObject> Build(IEnumerable<JsonElement> roots, bool asset)
        {
            var fields = new List<Action>();
            var built = roots.Select(json => Node(json, null, asset, fields)).ToList();
            fields.ForEach(set => set());
            return built;
        }

        static GameObject Node(JsonElement json, Transform parent, bool asset, List<Action> fields)
        {
            var go = new GameObject(json.GetProperty("name").GetString(), new Transform(), asset);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            JsonElement list;
            if (json.TryGetProperty("active", out list))
            {
                go.SetActive(list.GetBoolean());
            }
            if (json.TryGetProperty("components", out list))
            {
                foreach (var entry in list.EnumerateArray())
                {
                    var typeName = entry.GetProperty("type").GetString();
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                    var component = go.GetComponent(type) ?? go.AddComponent(type);
                    JsonElement values;
                    if (entry.TryGetProperty("fields", out values))
                    {
                        foreach (var value in values.EnumerateObject())
                        {
                            var field = type.GetField(value.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                            var json2 = value.Value;
                            if (field == null)
                            {
                                var property = type.GetProperty(value.Name);
                                fields.Add(() => property.SetValue(component, Value(json2, property.PropertyType, go)));
                                continue;
                            }
                            fields.Add(() => field.SetValue(component, Value(json2, field.FieldType, go)));
                        }
                    }
                }
            }
            if (json.TryGetProperty("children", out list))
            {
                foreach (var child in list.EnumerateArray())
                {
                    Node(child, go.transform, asset, fields);
                }
            }
            return go;
        }

        // A field's value: a field may also be a property ("text", "localPosition"), a list of values or of objects, or a
        // UnityEvent's persistent calls.
        static object Value(JsonElement json, Type type, GameObject owner)
        {
            JsonElement path;
            if (json.ValueKind == JsonValueKind.Array && typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                // Persistent calls: [{"$ref": "child/path", "method": name}], the method of a component of that object.
                var e = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                foreach (var call in json.EnumerateArray())
                {
                    var method = call.GetProperty("method").GetString();
                    var target = ((GameObject)Value(call, typeof(GameObject), owner)).GetComponents<Component>().First(c => c.GetType().GetMethod(method) != null);
                    e.AddPersistent(target, method);
                }
                return e;
            }
            if (json.ValueKind == JsonValueKind.Array && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = json.EnumerateArray().Select(j => Value(j, element, owner)).ToArray();
                var array = Array.CreateInstance(element, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            if (json.ValueKind == JsonValueKind.Object && !json.TryGetProperty("$ref", out path) && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false)
                && !(type.Namespace ?? "").StartsWith("System"))
            {
                // A [Serializable] class of the game's: its fields, which may name objects of the tree.
                var o = Activator.CreateInstance(type, true);
                foreach (var value in json.EnumerateObject())
                {
                    var field = type.GetField(value.Name);
                    field.SetValue(o, Value(value.Value, field.FieldType, owner));
                }
                return o;
            }
            if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("$ref", out path))
            {
                var root = owner.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                var target = path.GetString() == "" ? root : root.Find(path.GetString());
                return type == typeof(GameObject) ? (object)target.gameObject : target.GetComponent(type);
            }
            return JsonSerializer.Deserialize(json.GetRawText(), type, Fields);
        }

        // Unity serializes a class's public fields.
        static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };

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

        /// <summary>
        /// Does nothing in this stub, whereas Unity frees the asset's memory so that a later load
        /// reads it again.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        // Unity collects the managed garbage when it unloads unused assets (and when a level replaces the scene).
        public static AsyncOperation UnloadUnusedAssets()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The operation comes back already done here, while in Unity it finishes over later
            // frames.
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
        static readonly List<AssetBundle> open = new List<AssetBundle>();
        readonly List<Object> loaded = new List<Object>();
        JsonElement content;

        internal AssetBundle(string name, byte[] binary)
        {
            this.name = name;
            // Bytes that don't parse still give a bundle object, left out of the scene lookup,
            // where Unity returns null for data it cannot load as a bundle.
            try
            {
                content = JsonDocument.Parse(binary).RootElement;
                open.Add(this);
            }
            catch (Exception)
            {
            }
        }

        internal static IEnumerable<JsonElement> SceneRoots(string scene)
        {
            JsonElement scenes, roots;
            var bundle = open.FirstOrDefault(b => b.content.TryGetProperty("scenes", out scenes) && scenes.TryGetProperty(scene, out roots));
            return bundle == null ? null : bundle.content.GetProperty("scenes").GetProperty(scene).EnumerateArray().ToList();
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(new AssetBundle("bundle", binary));
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle("bundle", binary);
        }

        public Object mainAsset
        {
            get
            {
                JsonElement main, assets, asset = default(JsonElement);
                var mainName = content.ValueKind == JsonValueKind.Object && content.TryGetProperty("mainAsset", out main) ? main.GetString() : name;
                var found = content.ValueKind == JsonValueKind.Object && content.TryGetProperty("assets", out assets) && assets.TryGetProperty(mainName, out asset);
                return Load(mainName, found ? AssetType(asset) : typeof(GameObject));
            }
        }

        static bool Prefabbed(Type type)
        {
            return type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
        }

        static Type AssetType(JsonElement asset)
        {
            JsonElement type;
            return asset.TryGetProperty("type", out type) ? typeof(Object).Assembly.GetType(type.GetString()) : typeof(GameObject);
        }

        public Object Load(string name, Type type)
        {
            Object o;
            JsonElement assets, prefab;
            if (content.ValueKind == JsonValueKind.Object && content.TryGetProperty("assets", out assets) && assets.TryGetProperty(name, out prefab)
                && AssetType(prefab) == typeof(GameObject) && Prefabbed(type))
            {
                var go = Resources.Build(new[] { prefab }, true)[0];
                o = typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            else if (Prefabbed(type))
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
            JsonElement assets;
            if (content.ValueKind == JsonValueKind.Object && content.TryGetProperty("assets", out assets))
            {
                return assets.EnumerateObject().Where(a => AssetType(a.Value) == typeof(GameObject) ? Prefabbed(type) : type.IsAssignableFrom(AssetType(a.Value)))
                    .Select(a => Load(a.Name, type)).Where(a => a != null).ToArray();
            }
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
            open.Remove(this);
            destroyed = true;
        }
    }
}
