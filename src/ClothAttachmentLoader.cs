/*
 * Loads the sprite collections for the clothes an actor wears and serves them to Spine as
 * attachments, one per skeleton slot. LoadCloth builds the collection either from a named asset
 * bundle or by packing each part's texture; both routes end in OnClothLoaded_. OnClothLoaded_
 * records the cloth, maps slot titles to attachment info, hides skin slots that parts cover,
 * colorizes the material and raises ClothLoaded. UnloadCloth reverses this state and raises
 * ClothUnloaded. The New*Attachment methods then answer Spine per slot path from that shared
 * state, returning null for slots with no cloth or with a hidden skin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Utils;
using Spine;
using UnityEngine;
using Shader = UnityEngine.Shader;
using Object = UnityEngine.Object;


public class ClothAttachmentLoader : AttachmentLoader {
	/// <summary>
	///  cloth id to list of cloth parts.
	/// </summary>
	static ILookup<int, EmotionParts> emotionPartsByCloth = null;
	/// <summary>
	/// Shared by every loader instance and built only once from the data context; it holds only
	/// non-emotion parts, keyed by cloth id.
	/// </summary>
	static ILookup<int, ClothParts> clothPartsByCloth = null;

	/// <summary>
	/// Keyed by skeleton slot title, which is also the attachment path Spine asks for in the
	/// New*Attachment methods.
	/// </summary>
	Dictionary<string, AttachmentInfo> attachmentInfos_ = new Dictionary<string, AttachmentInfo>();
	/// <summary>
	/// Keyed by cloth type code, with skirts filed under pants, so only one cloth per code is worn
	/// at a time.
	/// </summary>
	Dictionary<string, Clothes> dressedClothes_ = new Dictionary<string, Clothes>();
	/// <summary>
	/// Titles of skin slots hidden by a worn part; the New*Attachment methods return null for them.
	/// </summary>
	HashSet<string> disabledSlots_ = new HashSet<string>();
	/// <summary>
	/// Bundle name to asset handle for clothes loaded from bundles; UnloadCloth uses membership
	/// here to tell the bundle route from the texture route.
	/// </summary>
	Dictionary<string, IAssetHandle<tk2dSpriteCollectionData>> clothBundles_ = new Dictionary<string, IAssetHandle<tk2dSpriteCollectionData>>();

	IAssetManager assetManager_;
	GameObject parent_;

	public event System.EventHandler<ClothLoadedEventArgs> ClothLoaded;
	public event System.EventHandler<ClothLoadedEventArgs> ClothUnloaded;

	public ClothAttachmentLoader(GameObject parent, Shader shader) {
		assetManager_ = NiftyInsert.Get<IAssetManager>();
		parent_ = parent;
		// Colorize_ assigns this shader to the cloth material before setting its colors.
		Shader = shader;
	}

	public Shader Shader { get; private set; }

	private IEnumerable<ClothParts> GetClothParts(Clothes cloth, ActorEmotes emotion)
	{
		// Both lookups are filled on first use and then reused by all instances.
		if (clothPartsByCloth == null)
		{
			var context = NiftyInsert.Get<MhlAmfTestDataContext>();
			// Removes emotion parts from all cloth parts, so this lookup holds only parts used
			// when no emotion is given; Except also drops duplicate entries.
			clothPartsByCloth =
				context.clothParts.Values.Except(
				context.emotionParts.Values.Cast<ClothParts>()).ToLookup(e => (e).clothId);
		}
		if (emotionPartsByCloth == null)
		{
			var context = NiftyInsert.Get<MhlAmfTestDataContext>();
			emotionPartsByCloth = context.emotionParts.Values.ToLookup(e => e.clothId);
		}

		if (emotion == null)
		{
			// A lookup returns an empty sequence for a cloth id it lacks, so a cloth with no parts
			// yields nothing rather than failing.
			return clothPartsByCloth[cloth.id];
		}
		// Emotion parts are filtered to the one emotion and cast back so both branches return the
		// same element type.
		return emotionPartsByCloth[cloth.id].Where(e => e.emotionId == emotion.id).Cast<ClothParts>();
	}

	private string GetClothBundle(Clothes cloth, ActorEmotes emotion)
	{
		// An emotion with no usable bundle entry is logged and falls back to the cloth's own
		// bundle, which may be empty.
		if (emotion != null)
		{
			if (cloth.emotionsBundle == null || 
				!cloth.emotionsBundle.ContainsKey(emotion.id) || 
				string.IsNullOrEmpty(cloth.emotionsBundle[emotion.id]))
			{
				Log.Error("in cloth '{0}' no bundle for emotion '{1}'", cloth.title, emotion.EmoteType.title);
			}
			else
			{
				return cloth.emotionsBundle[emotion.id];
			}
		}
		return cloth.bundle;
	}

	/// <summary>
	/// Undoes the texture route: each part's slot loses its attachment, its built collection object
	/// is destroyed, and a skin slot the part hid is shown again.
	/// </summary>
	private void UnloadClothTextures_(Clothes cloth, ActorEmotes emotion) {
		foreach (ClothParts part in GetClothParts(cloth, emotion)) {
			string slotName = part.SkeletonSlot.title;
			if(attachmentInfos_.ContainsKey(slotName))
			{
				var ainfo = attachmentInfos_[slotName];
				Object.Destroy(ainfo.SpriteCollection.gameObject);
				attachmentInfos_.Remove(slotName);
			}

			if(part.hideSkinSlot && part.SkeletonSlot.SkinSlot != null)
			{
				string skinSlotName = part.SkeletonSlot.SkinSlot.title;
				disabledSlots_.Remove(skinSlotName);
			}
		}
	}
	
	public void UnloadCloth(Clothes cloth, ActorEmotes emotion) {
		if (cloth == null)
		{
			return;
		}
		string bundlename = GetClothBundle(cloth, emotion);
		// A tracked bundle name means the cloth came from a bundle; its collection belongs to the
		// asset handle, so only the records are dropped and nothing is destroyed.
		if (clothBundles_.ContainsKey(bundlename))
		{
			clothBundles_.Remove(bundlename);

			foreach(ClothParts clothPart in GetClothParts(cloth, emotion))
			{
				attachmentInfos_.Remove(clothPart.SkeletonSlot.title);

				if (clothPart.SkeletonSlot.SkinSlot != null)
				{
					disabledSlots_.Remove(clothPart.SkeletonSlot.SkinSlot.title);
				}
			}
		}
		else
		{
			UnloadClothTextures_(cloth, emotion);
		}

		// Skirt and pants share one key, so dressing either replaces the other.
		string clothTypeCode = cloth.ClothType.code == ClothTypes.Skirt ? 
			ClothTypes.Pants : cloth.ClothType.code;

		dressedClothes_.Remove(clothTypeCode);

		if (ClothUnloaded != null)
		{
			ClothUnloaded(this, new ClothLoadedEventArgs {Cloth = cloth});
		}
	}

	private string GetAttachmentName_(string fullpath) {
		return System.IO.Path.GetFileName(fullpath);
	}

	/// <summary>
	/// Packs each part texture into one new sprite collection, named "[id] title", under parent_,
	/// with each sprite named after its slot title.
	/// </summary>
	private void LoadFromTextures_(Clothes cloth, ActorEmotes emotion) {
		SpriteCollectionBuilder collectionBuilder = new SpriteCollectionBuilder(
			string.Format("[{0}] {1}",cloth.id, cloth.title),
			tk2dSpriteCollectionSize.PixelsPerMeter(1), 
			2048,
			parent_,
			true);

		HashSet<IAssetHandle<Texture2D>> assetHandles = new HashSet<IAssetHandle<Texture2D>>();

		foreach (ClothParts part in GetClothParts(cloth, emotion)) {
			// A missing texture is only logged; the part is still requested with that empty path.
			if (string.IsNullOrEmpty(part.texture))
			{
				Log.Error("Cloth part [{2}] - {3} 'texture' not set for cloth [{0}] - {1}", cloth.id,cloth.title,part.id, part.title);
			}
			
			string path = part.texture;
			IAssetHandle<Texture2D> assetHandle = assetManager_.Get<Texture2D>(path);
			assetHandles.Add(assetHandle);
			string slotName = part.SkeletonSlot.title;
			
			// Each texture load adds one sprite; nothing reaches OnClothLoaded_ until every
			// texture has arrived.
			assetHandle.LazyCallOnAssetLoaded(tex => {
				collectionBuilder.AddTexture(tex, slotName, tk2dBaseSprite.Anchor.MiddleCenter);
				
				// For example a cloth with 3 parts finishes on the third loaded texture, when
				// TextureInfos.Count reaches 3; a cloth with no parts never finishes.
				if (collectionBuilder.TextureInfos.Count == GetClothParts(cloth, emotion).Count()) {
					collectionBuilder.Rebuild(true);
					OnClothLoaded_(cloth, emotion, collectionBuilder.Collection);
					// The builder drops its reference once the collection is handed to
					// OnClothLoaded_, and the handle set is emptied.
					collectionBuilder.Collection = null;
					assetHandles.Clear();
				}
			});
		}
	}

	/// <summary>
	/// Requests the collection from the bundle and tracks its handle by bundle name before it
	/// loads.
	/// </summary>
	private void LoadFromBundle_(Clothes cloth, ActorEmotes emotion) {
		string bundleName = GetClothBundle(cloth, emotion);
		IAssetHandle<tk2dSpriteCollectionData> assetHandle = assetManager_.GetFromAssetBundle<tk2dSpriteCollectionData>(bundleName);
		
		// Loading the same bundle name twice only warns; the newer handle replaces the old one.
		if (clothBundles_.ContainsKey(bundleName))
		{
			var oldCollection = clothBundles_[bundleName];
			Log.Warning("Cloth bundles already has [{0}] - {1} it was - {2}", cloth.id, bundleName, oldCollection.Asset.name);
		}
		
		clothBundles_[bundleName] = assetHandle;

		assetHandle.LazyCallOnAssetLoaded(collection => {
			OnClothLoaded_(cloth, emotion, collection);
		});		
	}

	public void LoadCloth(Clothes cloth, ActorEmotes emotion) {
		// A non-empty bundle name, including the fallback from GetClothBundle, selects the bundle
		// route; otherwise the parts are packed from textures.
		if (GetClothBundle(cloth, emotion).NotEmpty()) {
			LoadFromBundle_(cloth, emotion);
		}
		else {
			LoadFromTextures_(cloth, emotion);
		}
	}

	private void Colorize_(Clothes cloth, tk2dSpriteCollectionData collection) {
		// Only items flagged colorized are tinted, and only the first material is changed.
		if (cloth.Item != null && cloth.Item.colorized) {
			Items item = cloth.Item;


			if (collection.materials.Length > 0) {
				Material material = collection.materials[0];
				material.shader = Shader;
				// Each of the three color channels is set only when its color string is non-empty,
				// so an unset channel keeps the material's value.
				if (item.color.NotEmpty())
					material.SetColor("_RedColor", item.Color);
				
				if (item.colorSecond.NotEmpty())
					material.SetColor("_GreenColor", item.ColorSecond);
				
				if (item.colorThird.NotEmpty())
					material.SetColor("_BlueColor", item.ColorThird);
			}
			else {
				Log.Error("Corrupted materials list at [{0}]{1}", cloth.id, cloth.title);
			}
		}
	}

	/// <summary>
	/// Called when either load route finishes; it registers the collection as worn before Spine
	/// requests attachments.
	/// </summary>
	private void OnClothLoaded_(Clothes cloth, ActorEmotes emotion, tk2dSpriteCollectionData collection) {

		string clothTypeCode = cloth.ClothType.code == ClothTypes.Skirt ? 
			ClothTypes.Pants : cloth.ClothType.code;

		// A cloth already worn under the same type code is unloaded first, even if it is the same
		// cloth, which only adds a warning.
		if (dressedClothes_.ContainsKey(clothTypeCode)) {
			Clothes oldCloth = dressedClothes_[clothTypeCode];

			if (oldCloth.id == cloth.id) {
				Log.Warning("Cloth [{0}] - {1} already loaded, overwriting", oldCloth.id, oldCloth.title);
			}
			UnloadCloth(dressedClothes_[clothTypeCode], emotion);
		}
		dressedClothes_[clothTypeCode] = cloth;

		// One attachment loader over the collection is shared by all parts of this cloth.
		SpriteCollectionAttachmentLoader spriteLoader = new SpriteCollectionAttachmentLoader(collection);

		foreach (ClothParts part in GetClothParts(cloth, emotion)) {
			AttachmentInfo ali = new AttachmentInfo(part) {
				Loader = spriteLoader,
				SpriteCollection = collection
			};


			Exceptions.TryLogOnError(
				
				() => {
					// The first part to claim a slot keeps it; a later part for an occupied slot
					// is only logged, and a slot whose sprite is missing from the collection stays
					// empty.
					if (!attachmentInfos_.ContainsKey(part.SkeletonSlot.title)) {
						if (collection.GetSpriteDefinition(part.SkeletonSlot.title) != null) {
							attachmentInfos_.Add(part.SkeletonSlot.title, ali);
						}
						else {
							Log.Error("sprite '{0}' not in collection ", part.SkeletonSlot.title, ali.SpriteCollection.name);
						}
					} else {
						AttachmentInfo info = attachmentInfos_[part.SkeletonSlot.title];

						Log.Warning("overwriting part already attached: " +
						            "new part <[{0}] - {1}> of cloth <[{6}] - {7}> in slot <[{2}] - {3}>, " +
						            "old part <[{4}] - {5}> of cloth <[{8}] - {9}>",
						            part.id, part.texture, 
						            part.SkeletonSlot.id, part.SkeletonSlot.title,
						            info.ClothPart.id, info.ClothPart.title,
						            part.Cloth.id, part.Cloth.title,
						            info.ClothPart.Cloth.id, info.ClothPart.Cloth.title);
					}                     
				},
				string.Format("Unable to load part [{0}] {1}", part.id, part.texture)
				);

			// set disabled skin slots (if)
			if(part.hideSkinSlot && part.SkeletonSlot.SkinSlot != null)
			{
				// A hidden skin slot is added only once, even if several parts hide it.
				string slotName = part.SkeletonSlot.SkinSlot.title;
				if (!disabledSlots_.Contains(slotName))
				{
					disabledSlots_.Add(slotName);
				}
			}
		}
		
		// Colorizing runs after all parts are registered and before listeners hear of the load.
		Colorize_(cloth, collection);

		if (ClothLoaded != null) {
			ClothLoaded(this, new ClothLoadedEventArgs {Cloth = cloth});
		}
		
	}

	public RegionAttachment NewRegionAttachment (Skin skin, string name, string path)
	{
		// Spine passes the slot title as path; slots with no cloth or with a hidden skin get null.
		if (attachmentInfos_.ContainsKey(path) && !disabledSlots_.Contains(path))
		{
			return attachmentInfos_[path].Loader.NewRegionAttachment(skin, name, path);
		}
		return null;
	}
	
	public MeshAttachment NewMeshAttachment (Skin skin, string name, string path)
	{
		if (attachmentInfos_.ContainsKey(path) && !disabledSlots_.Contains(path)) {
			return attachmentInfos_[path].Loader.NewMeshAttachment(skin, name, path);
		}
		return null;
	}
	
	public SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, string name, string path)
	{
		if (attachmentInfos_.ContainsKey(path) && !disabledSlots_.Contains(path)) {
			return attachmentInfos_[path].Loader.NewSkinnedMeshAttachment(skin, name, path);
		}
		return null;
	}
	
	public BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name)
	{
		// Bounding boxes need no sprite, so one is always created whatever the slot state.
		return new BoundingBoxAttachment(name);
	}
	/// <summary>
	/// Binds one cloth part to the collection and loader that serve its slot.
	/// </summary>
	private class AttachmentInfo {

		public AttachmentInfo(ClothParts clothPart)
		{
			ClothPart = clothPart;
		}

		public tk2dSpriteCollectionData SpriteCollection {
			get; set;
		}
		
		public SpriteCollectionAttachmentLoader Loader {
			get; set;
		}

		public ClothParts ClothPart
		{
			get;
			private set;
		}
	}
}
