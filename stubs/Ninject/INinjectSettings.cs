// Stand-in for Ninject's Ninject.INinjectSettings (only the members MhlNinjectSettings implements; see README).
using System;

namespace Ninject
{
    public interface INinjectSettings
    {
        Type InjectAttribute { get; }
        TimeSpan CachePruningInterval { get; }
        bool LoadExtensions { get; }
        string[] ExtensionSearchPatterns { get; }
        bool UseReflectionBasedInjection { get; }
        bool InjectNonPublic { get; set; }
        bool InjectParentPrivateProperties { get; set; }
        bool ActivationCacheDisabled { get; set; }
        bool AllowNullInjection { get; set; }
        T Get<T>(string key, T defaultValue);
        void Set(string key, object value);
    }
}
