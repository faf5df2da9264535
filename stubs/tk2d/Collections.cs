// Stand-in for 2D Toolkit's sprite collections: tk2dSpriteCollectionData, tk2dSpriteCollectionSize, tk2dSpriteFromTexture and tk2dRuntime.SpriteCollectionGenerator (see README).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class tk2dSpriteCollectionSize
{
    internal float pixelsPerMeter = 100f;

    public static tk2dSpriteCollectionSize PixelsPerMeter(float pixelsPerMeter)
    {
        return new tk2dSpriteCollectionSize { pixelsPerMeter = pixelsPerMeter };
    }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
    public Material[] materials = new Material[0];
    internal Texture[] textures = new Texture[0];

    public int Count
    {
        get { return spriteDefinitions.Length; }
    }

    internal tk2dSpriteDefinition Definition(int id)
    {
        return id >= 0 && id < Count ? spriteDefinitions[id] : null;
    }

    int IndexOf(string spriteName)
    {
        return Array.FindIndex(spriteDefinitions, d => d != null && d.name == spriteName);
    }

    // As in tk2d: a name that is not in the collection gives sprite 0.
    public int GetSpriteIdByName(string name)
    {
        return Math.Max(IndexOf(name), 0);
    }

    public tk2dSpriteDefinition GetSpriteDefinition(string name)
    {
        return Definition(IndexOf(name));
    }

    public void UnloadTextures()
    {
        foreach (var t in textures)
        {
            if (t != null)
            {
                Destroy(t);
            }
        }
        textures = new Texture[0];
    }
}

// Makes a one-sprite collection of a whole texture and shows it on this object's sprite.
public class tk2dSpriteFromTexture : MonoBehaviour
{
    tk2dSpriteCollectionData collection;

    public void Create(tk2dSpriteCollectionSize spriteCollectionSize, Texture texture, tk2dBaseSprite.Anchor anchor)
    {
        Drop();
        if (texture == null)
        {
            return;
        }
        var go = new GameObject("tk2dSpriteFromTexture - " + texture.name);
        float w = texture.width, h = texture.height;
        collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(go, texture, spriteCollectionSize, new Vector2(w, h),
            new[] { texture.name }, new[] { new Rect(0f, 0f, w, h) }, null, new[] { tk2dSpriteGeomGen.GetAnchorOffset(anchor, w, h) }, null, null);
        var sprite = GetComponent<tk2dBaseSprite>();
        if (sprite == null)
        {
            sprite = gameObject.AddComponent<tk2dSprite>();
        }
        sprite.SetSprite(collection, 0);
    }

    void OnDestroy()
    {
        Drop();
    }

    void Drop()
    {
        if (collection != null)
        {
            Object.Destroy(collection.gameObject);
        }
        collection = null;
    }
}

namespace tk2dRuntime
{
    public static class SpriteCollectionGenerator
    {
        // regions are pixel rects from the texture's upper left corner; anchors are pixel offsets as GetAnchorOffset gives them.
        // Trimmed and rotated regions are not made (the game passes null for both).
        public static tk2dSpriteCollectionData CreateFromTexture(GameObject parentObject, Texture texture, tk2dSpriteCollectionSize size,
            Vector2 textureDimensions, string[] names, Rect[] regions, Rect[] trimRects, Vector2[] anchors, bool[] rotated,
            tk2dSpriteDefinition.AttachPoint[][] attachPoints)
        {
            var data = (parentObject != null ? parentObject : new GameObject("SpriteCollection")).AddComponent<tk2dSpriteCollectionData>();
            var material = new Material(Shader.Find("tk2d/BlendVertexColor")) { mainTexture = texture };
            data.materials = new[] { material };
            data.textures = new[] { texture };
            data.spriteDefinitions = new tk2dSpriteDefinition[regions.Length];
            float unit = 1f / size.pixelsPerMeter, tw = textureDimensions.x, th = textureDimensions.y;
            for (int i = 0; i < regions.Length; i++)
            {
                Rect r = regions[i];
                Vector2 a = anchors != null ? anchors[i] : Vector2.zero;
                float x0 = -a.x * unit, x1 = (r.width - a.x) * unit, y0 = (a.y - r.height) * unit, y1 = a.y * unit;
                float u0 = r.x / tw, u1 = r.xMax / tw, v0 = 1f - r.yMax / th, v1 = 1f - r.y / th;
                data.spriteDefinitions[i] = new tk2dSpriteDefinition
                {
                    name = names[i],
                    material = material,
                    positions = new[] { new Vector3(x0, y0, 0f), new Vector3(x1, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f) },
                    uvs = new[] { new Vector2(u0, v0), new Vector2(u1, v0), new Vector2(u0, v1), new Vector2(u1, v1) },
                    attachPoints = attachPoints != null && attachPoints[i] != null ? attachPoints[i] : new tk2dSpriteDefinition.AttachPoint[0]
                };
            }
            return data;
        }
    }
}
