/*
 * Resolves icon image URLs to graphics. It returns a sprite id from a tk2d icon collection, or
 * fills a tk2d sprite or a Unity UI Image passed by reference. The image calls return a SpriteInfo
 * size record, and one overload can use native size.
 */
using TalriTec.Runtime;

using UnityEngine;
using System;
using Zallanex;
using Zallanex.Services;
using tk2dRuntime;
using UnityEngine.UI;

namespace Zallanex.Infrastructure
{
	public interface IGuiIconsService
	{
		tk2dSpriteCollectionData IconsCollection { get;}


        int GetIconSpriteId(String url);
        void InitializeSprite(ref tk2dSprite sprite, String imageUrl);
        SpriteInfo InitializeImage(ref Image image, String imageUrl);
        SpriteInfo InitializeImage(ref Image image, String imageUrl, Boolean useNativeSize);
    }
}
