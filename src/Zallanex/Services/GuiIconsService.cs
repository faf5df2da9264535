/*
 * Serves icon sprites from a single tk2d sprite collection loaded out of an asset bundle. Once
 * scene data is ready, it loads the bundle named by the first icon set, instantiates the
 * collection, keeps it across scene loads and then publishes StatisticsServiceReadyEvent. Callers
 * pass an icon file path, which is reduced to a bare sprite name. They get back either a tk2d
 * sprite id or a Unity UI sprite cut from the collection's texture and cached by name.
 */
using TalriTec.EventModel;
using TalriTec.Extensions;
using TalriTec.Infrastructure;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.Services
{
    public class GuiIconsService : IGuiIconsService
    {
        [Inject]
        public GuiIconsService(IEventAggregator eventAggregator, ZallanexAmfTestDataContext dataContext, IAssetManager assetManager)
        {
            eventAggregator_ = eventAggregator;
            assetManager_ = assetManager;

            eventAggregator_.GetEvent<LoadSceneTriggerDataReadyEvent>().Subscribe(Initialize_);

            dataContext_ = dataContext;

            sprites_ = new Dictionary<string, SpriteInfo>();
        }

        private void Initialize_()
        {
            // Unsubscribing first makes initialization run once, even if the event is published
            // again.
            eventAggregator_.GetEvent<LoadSceneTriggerDataReadyEvent>().Unsubscribe(Initialize_);

            // Only the first entry of the icon set table is used; an empty table makes First
            // throw.
            var iconSet = dataContext_.guiIconSets.First().Value;

            iconsBundle_ = assetManager_.Get<AssetBundle>(iconSet.iconsBundle);
            iconsBundle_.LazyCallOnAssetLoaded(ab =>
            {
                try
                {
                    spriteCollection_ = ab.InstantiateMainAsset<tk2dSpriteCollectionData>();
                    UnityEngine.Object.DontDestroyOnLoad(spriteCollection_.gameObject);
                }
                catch (Exception e)
                {
                    Log.Error("Unable to load icons from {0}:\n{1}", iconSet.iconsBundle, e.FullMessage());
                }

                // Published even when instantiation failed, so anything waiting on it is not held
                // back; in that case the collection stays null.
                eventAggregator_.GetEvent<StatisticsServiceReadyEvent>().Publish();
            });
        }

        /// <summary>
        /// Gets icon id by relative file path(without extension and production ready)
        /// </summary>
        /// <param name="filePath">Path to icon</param>
        /// <returns>Icon id</returns>
        public int GetIconSpriteId(string filePath)
        {
            // Example: ui/coin?ux=3.png becomes coin?ux=3 and then coin. The split keeps the text
            // before the first ?ux= and leaves names without it unchanged. Callers must wait until
            // the collection has loaded.
            var spriteName = Path.GetFileNameWithoutExtension(filePath);

            spriteName = spriteName.Split(new[] { "?ux=" }, StringSplitOptions.None)[0];

            var spriteId = spriteCollection_.GetSpriteIdByName(spriteName);
            return spriteId;
        }

        public tk2dSpriteCollectionData IconsCollection
        {
            get { return spriteCollection_; }
        }

        public void InitializeSprite(ref tk2dSprite sprite, string imageUrl)
        {
            // The ref is only read; the caller's sprite is updated in place, not replaced.
            sprite.SetSprite(IconsCollection, GetIconSpriteId(imageUrl));
        }

        /// <summary>
        /// Sets image for UI
        /// </summary>
        /// <param name="image">Image to set</param>
        /// <param name="imageUrl">Image resource Identifier</param>
        public SpriteInfo InitializeImage(ref Image image, string imageUrl, bool useNativeSize)
        {
            if (image == null)
            {
                Log.Error("Trying to set null image: {0}", imageUrl);

                return default(SpriteInfo);
            }

            var spriteName = Path.GetFileNameWithoutExtension(imageUrl);
            spriteName = spriteName.Split(new[]{ "?ux=" }, StringSplitOptions.None)[0];

            // Sprites are built once per stripped name; later calls, even with different paths to
            // the same name, reuse the cached entry.
            if (!sprites_.ContainsKey(spriteName))
            {
                var spriteDef = IconsCollection.GetSpriteDefinition(spriteName);
                if (spriteDef == null)
                {
                    Log.Error("Unable to get sprite {0} from collection", imageUrl);

                    // Failures are not cached, so the next call with this name tries again.
                    return default(SpriteInfo);
                }

                // The code reads UV corner 0 as the minimum, corner 1 as the right edge and corner
                // 2 as the top edge, all as fractions of the texture. Example: x from 0.25 to 0.5
                // and y from 0 to 0.125 on a 1024 by 1024 texture give a 256 by 128 region
                // starting at (256, 0).
                var tex = spriteDef.material.mainTexture as Texture2D;
                float xMin = spriteDef.uvs[0].x;
                float xMax = spriteDef.uvs[1].x;
                float yMin = spriteDef.uvs[0].y;
                float yMax = spriteDef.uvs[2].y;

                float spriteWidth = (xMax - xMin) * tex.width;
                float spriteHeight = (yMax - yMin) * tex.height;

                // Pivot at the centre, 100 pixels per unit.
                var sprite = Sprite.Create(tex,
                    new Rect(xMin * tex.width, yMin * tex.height, spriteWidth, spriteHeight),
                    new Vector2(0.5f, 0.5f), 100);
                sprite.name = spriteName;

                sprites_.Add(spriteName, new SpriteInfo()
                {
                    sprite = sprite,
                    width = spriteWidth,
                    height = spriteHeight
                });
            }

            var info = sprites_[spriteName];

            image.sprite = info.sprite;
            if (useNativeSize)
            {
                // Native size is the region's pixel size, for example 256 by 128 in the case
                // above.
                image.rectTransform.sizeDelta = new Vector2(info.width, info.height);
            }

            return info;
        }

        public SpriteInfo InitializeImage(ref Image image, string imageUrl)
        {
            // Leaves the image's current size as it is.
            return InitializeImage(ref image, imageUrl, false);
        }

        private IEventAggregator eventAggregator_;
        private ZallanexAmfTestDataContext dataContext_;
        private IAssetManager assetManager_;
        private Dictionary<string, SpriteInfo> sprites_;
        private IAssetHandle<AssetBundle> iconsBundle_;
        private tk2dSpriteCollectionData spriteCollection_;
        private List<Rect> spriteRegions_;
    }
}
