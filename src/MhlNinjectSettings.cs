/*
 * Supplies Ninject kernel settings from a string-keyed dictionary. Readable settings look up their
 * key and fall back to a default, settable ones write through Set, and a few settings are
 * constants that never read the dictionary.
 */
using System;
using Ninject;
using System.Collections.Generic;

public class MhlNinjectSettings : INinjectSettings
{
    Dictionary<string, object> settings_ = new Dictionary<string, object>();

    public MhlNinjectSettings()
    {
    }

    /// <summary>
    /// A missing key is stored with the given default on its first read, so a later call with a
    /// different default still returns the first one. The cast throws InvalidCastException if the
    /// stored value has another type.
    /// </summary>
    public T Get<T>(string key, T defaultValue)
    {
        if (!settings_.ContainsKey(key))
        {
            settings_[key] = defaultValue;
        }
        return (T)settings_[key];
    }

    public void Set(string key, object value)
    {
        settings_[key] = value;
    }

    #region INinjectSettings implementation

    public Type InjectAttribute
    {
        get
        {
            return Get("InjectAttribute", typeof(InjectAttribute));
        }
    }

    public TimeSpan CachePruningInterval
    {
        get
        {
            return Get("CachePruningInterval", TimeSpan.FromSeconds(30));
        }
    }

    /// <summary>
    /// Returns a constant, as ExtensionSearchPatterns and UseReflectionBasedInjection also do, so
    /// calling Set with any of these three keys has no effect on what the kernel sees.
    /// </summary>
    public bool LoadExtensions
    {
        get
        {
            return false;
        }
    }

    public string[] ExtensionSearchPatterns
    {
        get
        {
            return new string[0];
        }
    }

    public bool UseReflectionBasedInjection
    {
        get
        {
            return true;
        }
    }

    public bool InjectNonPublic
    {
        get
        {
            return Get("InjectNonPublic", true);
        }
        set
        {
            this.Set("InjectNonPublic", value);
        }
    }

    public bool InjectParentPrivateProperties
    {
        get
        {
            return Get("InjectParentPrivateProperties", false);
        }
        set
        {
            this.Set("InjectParentPrivateProperties", value);
        }
    }

    public bool ActivationCacheDisabled
    {
        get
        {
            return Get("ActivationCacheDisabled", false);
        }
        set
        {
            this.Set("ActivationCacheDisabled", value);
        }
    }

    public bool AllowNullInjection
    {
        get
        {
            return Get("AllowNullInjection", false);
        }
        set
        {
            this.Set("AllowNullInjection", value);
        }
    }


    #endregion
}
