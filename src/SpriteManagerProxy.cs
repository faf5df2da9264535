/*
 * Builds a name-to-sprite map from its serialized sprite list on awake and hands it to the
 * injected sprite manager.
 */
using System;
using System.Collections.Generic;
using TalriTec.Mvvm;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

public class SpriteManagerProxy : ViewModelBase
{
	[SerializeField]
	public List<Sprite> sprites;
	
	[Inject]
	private ISpriteManager SpriteManager { get; set; }

    protected override void OnAwake()
    {

        var index = new Dictionary<string, Sprite>();
        foreach (var sprite in sprites)
        {
            // Within one list a later sprite silently replaces an earlier one with the same name;
            // clashes with other proxies are handled by SetSpritesIndex.
            index[sprite.name] = sprite;
        }

        Log.Info("sprite index updated, added {0} sprites.", index.Count);
        SpriteManager.SetSpritesIndex(index);
    }
}
