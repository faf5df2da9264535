// Stand-in for Unity's Android bridge: AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy (no engine; see README),
// and the Java side it reaches in the player: UnityPlayer.currentActivity and android.view.KeyEvent's constants.
// There is no Java: a Java class that has a stand-in in this assembly ([JavaClass("its.java.Name")], such as the Funzay
// SDK's in stubs/Funzay) is made and called by reflection, by method name and count of arguments, its Java objects
// handed back wrapped; any other class's calls do nothing and answer default values. A proxy is called the same way.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public readonly string Name;

        public JavaClassAttribute(string name)
        {
            Name = name;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly Type type;
        internal readonly object Java;

        public AndroidJavaObject(string className, params object[] args) : this(Find(className), true, args)
        {
        }

        internal AndroidJavaObject(Type type, bool create, object[] args)
        {
            this.type = type;
            if (type != null && create)
            {
                Java = Activator.CreateInstance(type, args);
            }
        }

        internal AndroidJavaObject(object java)
        {
            Java = java;
            type = java.GetType();
        }

        static readonly Lazy<ILookup<string, Type>> classes = new Lazy<ILookup<string, Type>>(() =>
            typeof(AndroidJavaObject).Assembly.GetTypes().Where(t => t.GetCustomAttribute<JavaClassAttribute>() != null)
                .ToLookup(t => t.GetCustomAttribute<JavaClassAttribute>().Name));

        internal static Type Find(string className)
        {
            return classes.Value[className].FirstOrDefault();
        }

        // What Java hands back: its objects wrapped, values as they are.
        internal static T Wrap<T>(object value)
        {
            if (value != null && typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject))
            {
                value = new AndroidJavaObject(value);
            }
            return value == null ? default(T) : (T)value;
        }

        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(type.Name, methodName);
            }
            return method.Invoke(target, args);
        }

        public void Call(string methodName, params object[] args)
        {
            if (Java != null)
            {
                Invoke(type, Java, methodName, args);
            }
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Java == null ? default(T) : Wrap<T>(Invoke(type, Java, methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return type == null ? default(T) : Wrap<T>(Invoke(type, null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            var field = type == null ? null : type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            return field == null ? default(T) : Wrap<T>(field.GetValue(null));
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className), false, null)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        // Java calling the interface's method: the proxy's method of that name.
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            return AndroidJavaObject.Wrap<AndroidJavaObject>(AndroidJavaObject.Invoke(GetType(), this, methodName, args));
        }
    }

    // com.unity3d.player.UnityPlayer: the player's activity.
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayerActivity
    {
        public static readonly Activity currentActivity = new Activity();

        public sealed class Activity
        {
            readonly System.Collections.Generic.List<AndroidJavaObject> views = new System.Collections.Generic.List<AndroidJavaObject>();

            public void runOnUiThread(AndroidJavaRunnable runnable)
            {
                runnable();
            }

            public AndroidJavaObject findViewById(int id)
            {
                return views.FirstOrDefault(v => v.Call<int>("getId") == id);
            }

            public void addContentView(AndroidJavaObject view, AndroidJavaObject layoutParams)
            {
                views.Add(view);
            }

            // No system service (wifi...) on this machine.
            public AndroidJavaObject getSystemService(string name)
            {
                return null;
            }

            public AndroidJavaObject startService(AndroidJavaObject intent)
            {
                return intent;
            }

            public bool stopService(AndroidJavaObject intent)
            {
                return true;
            }
        }
    }

    [JavaClass("android.view.KeyEvent")]
    public sealed class AndroidKeyEvent
    {
        public const int KEYCODE_BACK = 4, ACTION_DOWN = 0, ACTION_UP = 1;
        public readonly int Action, Code;

        public AndroidKeyEvent(int action, int code)
        {
            Action = action;
            Code = code;
        }
    }
}
