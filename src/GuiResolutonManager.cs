/*
 * Collects every Image under the loaded scene roots into an ImagesArray, creating one if needed,
 * sorted by name. SwapHDtoSD later replaces each "___full" sprite with its "___half" counterpart
 * from a SpritesArray, then destroys both arrays and frees unused assets. Scan, reached through
 * Init, must run before the swap has anything to work on.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Ninject;
using Zallanex.Services;

using TalriTec.Mvvm;

using Object = UnityEngine.Object;

public class GuiResolutionManager : ViewModelBase
{
    [Inject]
    public GuiResolutionManager()
    {
    }
    
    public void Init()
    {
        Scan();
    }

    /// <summary>
    /// FindObjectsOfType returns active objects only, so inactive roots are missed, while
    /// GetComponentsInChildren(true) still includes inactive descendants.
    /// </summary>
    public static void Scan()
    {
        var oRoots = new List<GameObject>();

        var GOs = Object.FindObjectsOfType<GameObject>() as GameObject[];
        foreach (var g in GOs)
            if (g.transform.parent == null)
                oRoots.Add(g);

        var ts = new List<Transform>();
        foreach (var g in oRoots)
            ts.AddRange(g.GetComponentsInChildren<Transform>(true));

        var images = new List<Image>();
        foreach (var t in ts)
        {
            var img = t.GetComponent<Image>();
            if (img != null)
                if (!images.Contains(img))
                    images.Add(img);
        }

        var array = Object.FindObjectOfType<ImagesArray>();
        if (array == null)
        {
            var go = new GameObject("imagesArrayHD");
            array = go.AddComponent<ImagesArray>();
        }

        // Culture-sensitive name order, so the array layout is stable across scans.
        images.Sort((Image x, Image y) => { return x.name.CompareTo(y.name); });

        array.array = images.ToArray();
        array.Init();
    }

    /// <summary>
    /// Images without a sprite, or without a half match, keep their sprite. Both arrays are
    /// destroyed afterwards, so a second call finds nothing to swap. The unload and GC let the
    /// no-longer-referenced HD textures be freed.
    /// </summary>
    public void SwapHDtoSD()
    {
        Debug.Log("Swap HD to SD ");
        var sprArray = Object.FindObjectOfType<SpritesArray>();
        var imArray = Object.FindObjectOfType<ImagesArray>();
        if (sprArray != null && imArray != null)
        {
            sprArray.Init();
            imArray.Init();

            foreach (var image in imArray.array)
            {
                if (image.sprite == null)
                    continue;

                var sd = GetSDSpriteByHDImage(sprArray, image);
                if (sd != null)
                    image.sprite = sd;
            }
        }

        Object.DestroyImmediate(sprArray);
        Object.DestroyImmediate(imArray);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Returns null when no SpritesArray exists in the scene.
    /// </summary>
    public static Sprite GetSDSpriteByHDImage(Image image)
    {
        var sprArray = Object.FindObjectOfType<SpritesArray>();
        if (sprArray == null)
            return null;
        sprArray.Init();
        return GetSDSpriteByHDImage(sprArray, image);
    }

    /// <summary>
    /// "btn___full" maps to "btn___half"; Replace changes every occurrence, and names without the
    /// suffix give null.
    /// </summary>
    public static Sprite GetSDSpriteByHDImage(SpritesArray spritesArray, Image image)
    {
        if (image.sprite.name.EndsWith("___full"))
        {
            var sdName = image.sprite.name.Replace("___full", "___half");
            return spritesArray[sdName];
        }
        return null;
    }
}
