/*
 * Fills a contact row with the contact's title, a made-up phone number and an avatar. Init seeds
 * UnityEngine.Random with the contact id, so the digit draws repeat for the same id. It then loads
 * the avatar from an asset bundle through the injected asset manager, or from data.avatar when no
 * bundle is named, and keeps the returned handle in avatarHandle.
 */
using System;
using System.Linq;
using TalriTec.Mvvm;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class ContactsElement : ViewModelBase
{
    public Text name;
    public Text phone;
    public Image avatar;
    public Button button;

    public void Init(Contacts data)
    {
        name.text = data.title;

        // Builds a string of n random digits from 0 to 9; for example, n = 3 might give "407".
        // Each call draws from the seeded generator, so the order of the calls matters.
        Func<int, string> rndBunch = n => 
        string.Concat(
            Enumerable.Range(0, n)
            .Select(i => UnityEngine.Random.Range(0, 10).ToString()).ToArray()
            );


        // Seeding here makes the draws that follow depend on data.id.
        UnityEngine.Random.seed = data.id;

        string kod = "+7-" + new string[]
        {
            "907",
            "940",
            "943",
            "944",
            "946",
            "947",
            "948",
            "975",
            "976",
            "998",
            
        }
        .Shuffle()
        .First();

        // The result has the form "+7-XXX-ddd-dd-dd", with the prefix taken from the list above.
        phone.text = kod + "-" + rndBunch(3) + "-" + rndBunch(2) + "-" + rndBunch(2);
        if (!string.IsNullOrEmpty(data.avatarBundle))
        {
            avatarHandle = AssetManager.Get<Texture2D>(data.avatarBundle);
            avatarHandle.LazyCallOnAssetLoaded(tex =>
            {
                if (tex != null)
                {
                    // The sprite covers the whole texture and has a centred pivot.
                    avatar.sprite = Sprite.Create(
                        tex, 
                        new Rect(0.0f, 0.0f, tex.width, tex.height), 
                        new Vector2(0.5f, 0.5f)
                        );
                }
                else
                {
                    Debug.LogError("error for bundle - no texture in: " + data.avatarBundle);
                }
                
            });
        }
        else
        {
            avatarHandle = avatar.LazyUpdateFromAsset(data.avatar);
        }
    }
    
	
    private IAssetHandle<Texture2D> avatarHandle;
	

	
	[Inject]
    private TalriTec.Infrastructure.IAssetManager AssetManager { get; set; }
}
