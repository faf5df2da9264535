/*
 * Loads animator controllers from Resources by path and caches each handle through a
 * WeakReference, so repeated Get calls share one handle only while other code keeps it alive.
 */
using System;
using System.Collections.Generic;
using TalriTec.Infrastructure;
using Zallanex.Managers;
using UnityEngine;

public class AnimationManager : IAnimationManager
{
    Dictionary<string, WeakReference> loadedAnimations_ = new Dictionary<string, WeakReference>();

    public IAssetHandle<RuntimeAnimatorController> Get(string path)
    {
        AssetHandle<RuntimeAnimatorController> handleObj = null;
        if (loadedAnimations_.ContainsKey(path))
        {
            handleObj = loadedAnimations_[path].Target as AssetHandle<RuntimeAnimatorController>;
            // the GC might have collected it, but it was still cached
            if (handleObj == null)
                loadedAnimations_.Remove(path);
        }

        if (handleObj == null)
        {
            var model = Resources.Load<RuntimeAnimatorController>(path);
            handleObj = new AssetHandle<RuntimeAnimatorController>(model, true);

            // A missing resource throws here, before anything is cached, so a bad path is never
            // stored and each later call tries the load again.
            if (model == null)
                throw new ArgumentException("path: " + path);

            loadedAnimations_[path] = new WeakReference(handleObj);
        }

        return handleObj;
    }
}
