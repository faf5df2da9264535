using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalriTec.Threading;
using UnityEngine;

namespace Zallanex.Models
{
  /// <summary>
  /// Lookups on a tk2d collection by file name. A null or empty collection throws instead of
  /// returning -1.
  /// </summary>
  public static class tk2dSpriteCollectionExtensions
  {
    public static int GetSpriteIdByFilePath(this tk2dSpriteCollectionData collection, string filePath)
    {
      if (collection == null || collection.Count == 0)
        throw new InvalidOperationException("Collection not initialized");

      // Only the file name, extension included, is matched. AddTexture stores sprite names the
      // same way.
      string filename = Path.GetFileName(filePath);
      return collection.GetSpriteIdByName(filename);
    }

    public static int GetSpriteIdByFilenameWithoutExtension(this tk2dSpriteCollectionData collection, string filePath)
    {
      if (collection == null || collection.Count == 0)
        throw new InvalidOperationException("Collection not initialized");

      // The extension is stripped, so this matches only sprites whose names have no extension.
      string filename = Path.GetFileNameWithoutExtension(filePath);
      return collection.GetSpriteIdByName(filename);
    }
  }

  /// <summary>
  /// Gathers textures in memory and packs them into one atlas backing a tk2d sprite collection
  /// under its own GameObject.
  /// </summary>
  public class SpriteCollectionBuilder : IDisposable
  {
    private GameObject collectionGo_;
    private tk2dSpriteCollectionSize size_;
    private int maxAtlasSize_;
    private string collectionName_;
    private bool filter_;
    private bool compress_;

    public struct TextureInfo
    {
      public Texture2D texture;
      public tk2dBaseSprite.Anchor anchor;
      public string name;
      public tk2dSpriteDefinition.AttachPoint[] attachPoints;

      public TextureInfo(Texture2D texture, string name, tk2dBaseSprite.Anchor anchor, tk2dSpriteDefinition.AttachPoint[] attachPoints)
      {
        this.texture = texture;
        this.anchor = anchor;
        this.name = name;
        this.attachPoints = attachPoints;
      }
    }


    /// <summary>
    /// Constructor of sprite collections builder.
    /// </summary>
    /// <param name="collectionName">Name of new sprite collection.</param>
    /// <param name="size">Size of new sprite collection.</param>
    /// <param name="maxAtlasSize">Maximum atlas size for new sprite collection.</param>
    /// <param name="parent">Parent game object for sprite collecitons .</param>
    /// <param name="filter">smooth filtering for collection's textures.</param>
    /// <param name="compress">compress the atlas texture of the collection.</param>
    public SpriteCollectionBuilder(string collectionName, tk2dSpriteCollectionSize size, int maxAtlasSize = 2048, GameObject parent = null, bool filter = true, bool compress = true)
    {
      filter_ = filter;
      // The GameObject is created at once and reused by every Rebuild.
      collectionGo_ = new GameObject(collectionName + "_collection");

      if (parent != null)
        collectionGo_.transform.parent = parent.transform;

      collectionName_ = collectionName;
      TextureInfos = new List<TextureInfo>();
      size_ = size;
      compress_ = compress;
      maxAtlasSize_ = maxAtlasSize;
    }

    /// <summary>
    /// Returns id of sprite.
    /// </summary>
    /// <returns> sprite id or -1 when sprite doesn't exists. </returns>
    /// <param name="filePath">file path with name of sprite.</param>
    public int GetSpriteIdByFilePath(string filePath)
    {
      if (Collection == null || Collection.Count == 0)
        throw new InvalidOperationException("Collection not initialized");

      string filename = Path.GetFileName(filePath);
      return Collection.GetSpriteIdByName(filename);
    }

    /// <summary>
    /// Releases all resource used by the <see cref="Mhl.Models.SpriteCollectionBuilder"/> object.
    /// </summary>
    /// <remarks>Call <see cref="Dispose"/> when you are finished using the <see cref="Mhl.Models.SpriteCollectionBuilder"/>. The
    /// <see cref="Dispose"/> method leaves the <see cref="Mhl.Models.SpriteCollectionBuilder"/> in an unusable state. After calling
    /// <see cref="Dispose"/>, you must release all references to the <see cref="Mhl.Models.SpriteCollectionBuilder"/> so the garbage
    /// collector can reclaim the memory that the <see cref="Mhl.Models.SpriteCollectionBuilder"/> was occupying.</remarks>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {

      }

      // Both disposal paths destroy the GameObject holding the collection.
      if (Collection != null)
      {
        UnityEngine.Object.Destroy(Collection.gameObject);
      }
    }

    ~SpriteCollectionBuilder()
    {
      // Only reached if Dispose was never called, since Dispose suppresses finalization.
      // Destruction is posted to Dispatcher.Current rather than done on the finalizer thread,
      // because UnityEngine.Object.Destroy must run on Unity's main thread.
      Dispatcher.Current.PostTask(delegate
      {
        Dispose(false);
      });
      
    }

    /// <summary>
    /// Collection with sprite.
    /// </summary>
    public tk2dSpriteCollectionData Collection {get; set;}

    /// <summary> Textures which add to sprite collection. </summary>
    /// <remarks> After call <see cref="Rebuild"/> with releaseTextures collection will be clear. </remarks>
    public List<TextureInfo> TextureInfos {get; private set;}
    
    /// <summary>
    /// Adds new texture to sprite collection in memory.
    /// </summary>
    /// <param name="tex">texture</param>
    /// <param name="name">sprite name</param>
    /// <param name="anchor">sprite anchor</param>
    public void AddTexture(Texture2D tex, string name, tk2dBaseSprite.Anchor anchor, tk2dSpriteDefinition.AttachPoint[] attachPoints = null)
    {
      if (tex == null)
        throw new ArgumentNullException("tex");

      Color[] colors = tex.GetPixels();
      Vector3 offset = new Vector3(0, 0);
      for (int i = tex.height - 1; i >= 0; i--)
      {
        for (int j = 0; j < tex.width; j++)
        {
          Color color = colors[j + i * tex.width];
          if (color.a > 0.8f && j > offset.x) {
            offset.x = j;
            offset.y = i;
          }
        }
      }

      // Only the file name is kept, so GetSpriteIdByFilePath finds the sprite from a full path.
      string fname = Path.GetFileName(name);
      TextureInfos.Add(new TextureInfo(tex, fname, anchor, attachPoints));
    }

    /// <summary>
    /// Rebuild sprite collection.
    /// </summary>
    /// <param name="releaseTextures">if <c>true</c> then release textures from collection.</param>
    public List<Rect> Rebuild(bool releaseTextures)
    {
      // A 1x1 placeholder. PackTextures resizes it to fit every texture.
      Texture2D atlasTex = new Texture2D(1, 1, TextureFormat.ARGB32, false);

      var textureArray = new Texture2D[TextureInfos.Count];
      var namesArrey = new string[TextureInfos.Count];
      var offsets = new Vector2[TextureInfos.Count];
      var attachPointsArr = new tk2dSpriteDefinition.AttachPoint[TextureInfos.Count][];

      for (int i = 0; i < TextureInfos.Count; i++)
      {
        TextureInfo info = TextureInfos[i];
        textureArray[i] = info.texture;
        namesArrey[i] = info.name;
        // Each anchor offset is computed from that texture's own size.
        offsets[i] = tk2dSpriteGeomGen.GetAnchorOffset(info.anchor, info.texture.width, info.texture.height);
        attachPointsArr[i] = info.attachPoints;
      }

      // Packs with 2 pixels of padding, capped at maxAtlasSize_. The rects come back in 0..1 UV
      // units, in the same order as textureArray.
      Rect[] rects = atlasTex.PackTextures(textureArray, 2, maxAtlasSize_);
      // This copy is taken before the pixel conversion, so callers receive normalized UV rects.
      List<Rect> res = rects.ToList();

      atlasTex.name = string.Format("{0}_atlas_{1}x{2}_{3}", collectionName_, atlasTex.width, atlasTex.height, atlasTex.format);
      atlasTex.wrapMode = TextureWrapMode.Clamp;

      if( filter_ )
        atlasTex.filterMode = FilterMode.Trilinear;
      else
        atlasTex.filterMode = FilterMode.Point;

      if (compress_)
        atlasTex.Compress(true);

      for( int i = 0; i < TextureInfos.Count; i++ )
      {
        Rect r = rects[i];
        // Converts to pixels with y measured from the top. Example: atlas height 1024, r.y 0.25,
        // r.height 0.5 gives height 512 and y = 1024 - 256 - 512 = 256.
        r.x *= atlasTex.width;
        r.width *= atlasTex.width;
        r.height *= atlasTex.height;
        r.y = atlasTex.height - r.y * atlasTex.height - r.height;
        rects[i] = r;
      }

      // The arrays are already built, so this rebuild still uses the textures. A later Rebuild
      // without new AddTexture calls packs nothing.
      if (releaseTextures)
        TextureInfos.Clear();

      // The old collection's textures are unloaded and its component destroyed before the new one
      // is created on the same GameObject.
      if (Collection != null)
      {
        Collection.UnloadTextures();
        UnityEngine.Object.Destroy(Collection);
      }

      Collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(collectionGo_, atlasTex, size_,
                                                          new Vector2(atlasTex.width, atlasTex.height),
                                                          namesArrey, rects, null, offsets, null, attachPointsArr);

      return res;
    }
  }
}
