/*
 * Looks up sprites by name in a shared dictionary, choosing the SD or HD variant for the device.
 * On its first lookup, GetSprite loads the SD or HD manager prefab from Resources and parents an
 * instance under the scene's SpriteManagerProxy, kept across scene loads. SetSpritesIndex merges
 * name-to-sprite maps into the dictionary and must run before any lookup, since GetSprite reads
 * spriteIndex_ without a null check. A name ending in the HD tag is swapped for its SD name on SD
 * devices. A missing name logs a warning and returns the index's first value, or null when the
 * index is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Assets;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

public class SpriteManager : ISpriteManager
{
    #region Constants

    public const string HDTag = "_hd";
    public const string SDTag = "_sd";

    #endregion

    /// <summary>
    /// Created on the first SetSpritesIndex call; later calls add to it and never replace an
    /// existing name.
    /// </summary>
    private Dictionary<string, Sprite> spriteIndex_;
	/// <summary>
	/// Static, so the prefab is instantiated once per process, whichever instance looks up first;
	/// it is set only after instantiation succeeds.
	/// </summary>
	private static bool sdhdPrefabInited = false;
	public SpriteManager()
	{
	}
	
	public Sprite this[string code]
	{
		get {
			return GetSprite(code);
		}
		set {
			// The index is filled only through SetSpritesIndex.
			throw new NotImplementedException("Use Trackable Packer Policy in SPrite Packer to fill in sprites");
		}
	}
	
	public Sprite GetSprite(string code, bool? tryGedSD = null)
	{
		if (!sdhdPrefabInited) {
			string prefabPath = MhlUtils.IsSdDevice() ? Prefabs.ManagersSpritemanagerSd : Prefabs.ManagersSpritemanagerHd;
			GameObject go = Resources.Load<GameObject>( prefabPath );
			var hook = UnityEngine.Object.FindObjectOfType<SpriteManagerProxy>();
			GameObject inst = UnityEngine.Object.Instantiate(go) as GameObject;
			inst.transform.parent = hook.transform;
			UnityEngine.Object.DontDestroyOnLoad(inst);
			sdhdPrefabInited = true;
		}

	    // Example: "icon_hd" is HD, so by default the SD swap is tried; "icon_sd" or "icon" skips
	    // it.
	    var isHd = code.EndsWith(HDTag);
		if (tryGedSD == null)
		{
			tryGedSD = isHd;
		}


		// Needs all three: a true or defaulted flag, an SD device, and an HD name. Passing false
		// keeps the HD sprite even on SD devices.
		if (tryGedSD.Value && MhlUtils.IsSdDevice() && isHd)
		{
			// Replace swaps every "_hd" in the name, not just the suffix: "btn_hd" becomes
			// "btn_sd". A missing SD name logs an error and falls through to the HD name.
			var prefix = code.Replace(HDTag, SDTag);
			if (spriteIndex_.ContainsKey(prefix))
			{
				return spriteIndex_[prefix];

			}
			else
			{
				Log.Error("Sprite {0} is not supporting HD/SD! Yet _hd tag is provided", prefix);
			}
		}

		if (spriteIndex_.ContainsKey(code))
		{
			return spriteIndex_[code];
		}
		else
		{
			Log.Warning("Sprite {0} doesn't exist, check sprite name or rebuild sprite manager", code);
			return spriteIndex_.Values.FirstOrDefault();
		}
	}

	public void SetSpritesIndex(Dictionary<string, Sprite> index)
	{
		if (spriteIndex_ == null)
		{
			spriteIndex_ = new Dictionary<string, Sprite>();
		}
		foreach (var pair in index)
		{
			// Duplicates keep the first sprite registered and only log an error.
			if (spriteIndex_.ContainsKey(pair.Key))
			{
				Log.Error("Sprite {0} already exists in SpirteManager. Give this sprite unique name!", pair.Key);
			}
			else
			{
				spriteIndex_.Add(pair.Key, pair.Value);
			}
		}
	}
}
