/*
 * Base class for objects built in code: CreateIn constructs a subclass, calls BuildInitial, moves
 * the resulting gameobject under an optional parent, then calls BuildHierarchy. The constructor
 * fetches a sprite manager from NiftyInsert, and the loading helpers are there for subclasses to
 * use while building.
 */
using System;
using Zallanex.Infrastructure;
using UnityEngine;

public class GenClassTextPrefab
{
    public GameObject gameobject;

    public GenClassTextPrefab()
    {
        sprites = NiftyInsert.Get<ISpriteManager>();
    }

    public virtual void BuildInitial() { }
    public virtual void BuildHierarchy() { }

    public T LoadAsset<T>(string projectPath) where T : UnityEngine.Object
    {
        // Resources.Load returns null when nothing matches the path. The error is only logged and
        // null is still returned, so callers must check the result.
        T asset = (T)Resources.Load(projectPath, typeof(T));
        if (asset == null)
        {
            Log.Error("Asset {0} is missing", projectPath);
        }
        return asset;
    }


    ISpriteManager sprites;
    
    public Sprite GetSprite(string spriteName)
    {
        // The high-definition flag comes from the name itself: "icon_hd" asks for HD and "icon"
        // does not.
        return sprites.GetSprite(spriteName, spriteName.EndsWith("_hd"));
    }
    
    public static ComponentType CreateIn<PrefabType, ComponentType>(Transform parent = null) where PrefabType : GenClassTextPrefab, new() where ComponentType : Component
    {
        PrefabType prefabObject = CreateIn<PrefabType>(parent);
        return prefabObject.gameobject.GetComponent<ComponentType>();
    }
    
    public static T CreateIn<T>(Transform parent = null) where T : GenClassTextPrefab, new()
    {
        T prefabObject = new T();
        // BuildInitial must assign gameobject. Both CreateIn overloads dereference it afterwards,
        // to parent it or to call GetComponent.
        prefabObject.BuildInitial();
        if (parent != null)
        {
            prefabObject.gameobject.transform.parent = parent;
        }
        prefabObject.BuildHierarchy();
        return prefabObject;
    }
}
