/*
 * Loads a shop item's icon from its asset bundle into a UI Image and can recolour it with a
 * shader. TryLoadImage hides the image and asks the asset manager for the bundle. Once the bundle
 * loads, it builds a sprite from the bundle's main texture, shows it, and calls TryApplyShader for
 * colorized items when a shader is given.
 */
using System;
using TalriTec.Infrastructure;
using Holoville.HOTween.Plugins;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ShopIconTool
{
	public static bool TryLoadImage(Items item, Image image, out IAssetHandle<AssetBundle> assetHandle, Shader shader = null)
	{
		assetHandle = null;
		// Returns false with assetHandle left null for a null item or an empty bundle name.
		if (item == null || item.iconBundle == string.Empty)
		{
			return false;
		}
		IAssetManager manager = NiftyInsert.Get<IAssetManager>();
		assetHandle = manager.Get<AssetBundle>(item.iconBundle);
		image.enabled = false;
		// The method returns true as soon as the load is requested. The sprite arrives later in
		// this callback, and a null bundle leaves the image disabled.
		assetHandle.LazyCallOnAssetLoaded(ab =>
		{						
			if (ab == null)
			{
				return;
			}
			var tex = (Texture2D)ab.mainAsset;
			// The sprite covers the whole texture and has a centred pivot.
			image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			image.enabled = true;
			if (item.colorized && shader != null)
			{
				ShopIconTool.TryApplyShader(item, image, shader);
			}
		});
		return true;
	}

	public static bool TryApplyShader(Items item, Image icon, Shader shader)
	{
        // Colours go on a new Material built from the icon's current one. It is assigned back only
        // if every colour is set without throwing.
        Material material = new Material(icon.material);
		material.shader = shader;
		try
		{
			// Each channel is set only when its string is non-empty. An exception while reading
			// the colours is logged, and the icon's material is left unchanged.
			if (item.color.NotEmpty())
			{
				material.SetColor("_RedColor", item.Color);
			}
			if (item.colorSecond.NotEmpty())
			{
				material.SetColor("_GreenColor", item.ColorSecond);
			}
			if (item.colorThird.NotEmpty())
			{
				material.SetColor("_BlueColor", item.ColorThird);
			}
		}
		catch (Exception ex)
		{
			Log.Error("Unable to colorize item [{0}] wrong HTML colors - {1}, R - {2}, G - {3}, B - {4}:\n{5}", item.id, item.title, item.color,item.colorSecond, item.colorThird, ex.FullMessage());
			return false;
		}
		icon.material = material;
		return true;
	}
}
