/*
 * Confirmation dialog over the cloth shop for a set of items. SetItems dresses a preview actor in
 * each item's clothes and adds one price label per currency, showing the summed price. Buying
 * publishes one OnBuyItemEvent per item and then closes the parent ShopCloth2ViewModel, the same
 * way the close button does. SetItems must run before buy is pressed, because m_arItems is filled
 * only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Mvvm;
using TalriTec.Threading;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Services.GUIGenClass.Prefabs;
using Object = UnityEngine.Object;

public class ShopCloth2ExitDialog : ViewModelBase
{
	public IsometricActor m_actor;

	public Button m_buyButton,
	              m_closeButton;

	private List<Items> m_arItems;

	[Inject]
	private IGameLogic GameLogic { get; set; }

    [Inject]
    private IGuiIconsService IconsService { get; set; }


	protected override void OnPostAwake()
	{
		m_buyButton.onClick.AddListener(OnPressBuy);
		m_closeButton.onClick.AddListener(OnPressClose);

		m_actor.renderer.sortingLayerName = "Top layer";
	}

	public void SetItems(IEnumerable<Items> arItems)
	{
		// Copied into a list so the buy handler later goes through exactly the items shown here.
		m_arItems = arItems.ToList();

        m_actor.Actor = GameLogic.CurrentPlayerCharacter.Actor;
        m_actor.Initialize();

	    var dic = new Dictionary<string, float>();

		foreach (var it in m_arItems)
		{
			// A per-iteration copy, so each delayed task dresses the actor in its own item's
			// clothes rather than a shared loop variable.
			var itCopy = it;
			// Dressing is posted with a 200 ms delay after the actor has been initialised above.
			Dispatcher.Current.PostTask(
				() =>
				{
					foreach (var cl in itCopy.ClothesItem)
					{
						m_actor.isometricActorLoader.Dress(cl);
					}
				}, TimeSpan.FromMilliseconds(200));

			// Prices are summed per currency, keyed by the currency icon's image name; e.g. items
			// priced 10 and 15 in one currency give a single entry of 25.
			var currency = it.Currency.StatIcon.GuiIcon.image;
            if (dic.ContainsKey(currency))
                dic[currency] += it.price;
            else
                dic[currency] = it.price;
		}

        int i = 0;
	    foreach (var pair in dic)
	    {
            var priceParam = GenClassTextPrefab.CreateIn<GenClassShopClothPrice>(this.transform).gameobject.transform;
			var image = priceParam.GetComponent<Image>();

            IconsService.InitializeImage(ref image, pair.Key);
            priceParam.FindChild("value").GetComponent<Text>().text = pair.Value.ToString();

            // With exactly two currencies, the first label moves left and the second right by
            // their own width; one label, or three or more, stay where the prefab puts them.
            if (dic.Count == 2)
            {
                if (i == 0)
                {
                    priceParam.localPosition -= new Vector3(priceParam.GetComponent<RectTransform>().sizeDelta.x, 0, 0);
                }
                else
                {
                    priceParam.localPosition += new Vector3(priceParam.GetComponent<RectTransform>().sizeDelta.x, 0, 0);
                }
            }
            i++;
	    }
	}

	private void OnPressBuy()
	{
		foreach (Items it in m_arItems)
		{
			EventAggregator.GetEvent<OnBuyItemEvent>().Publish(new OnBuyItemEventArgs(it));
		}
	    OnPressClose();

	}

	private void OnPressClose()
	{
		// Closing depends on the direct parent having a ShopCloth2ViewModel.
		var shop2VM = transform.parent.GetComponent<ShopCloth2ViewModel>();
		shop2VM.Close();
	}

}
