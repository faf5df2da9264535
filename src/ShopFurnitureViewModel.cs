/*
 * Furniture shop window that opens and closes on ShowShopEvent only when the code is
 * Shops.Furniture, which is the one code ShopCloth2ViewModel ignores. Tabs and items come from the
 * furniture prefabs, and new items get no extra wiring.
 */
using System;
using TalriTec.Mvvm;
using Zallanex;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using UnityEngine;
using TalriTec.Extensions;
using Services.GUIGenClass.Prefabs;

/// <summary>
/// View представляет окно магазина, имеющее вкладки и шоп айтемы
/// </summary>
public class ShopFurnitureViewModel : BasicShopViewModel
{
    protected override void OnAwake()
    {
        base.OnAwake();
        // Subscribed once per instance here; the handler filters by shop code.
        EventAggregator.GetEvent<ShowShopEvent>().Subscribe(OnToggleShop);
    }

    protected override string GetShopName()
    {
        return Shops.Furniture;
    }

    protected override void OnCreateNewItemView(BasicShopItemViewModel newItem)
    {
    }

    protected override BasicShopTabViewModel InstantiateTab(Transform parent)
    {
        return GenClassTextPrefab.CreateIn<GenClassShopFurnitureTab, BasicShopTabViewModel>(parent);
    }

    protected override BasicShopItemViewModel InstantiateItem(Transform parent)
    {
        return GenClassTextPrefab.CreateIn<GenClassShopFurnitureItem, BasicShopItemViewModel>(parent);
    }

    protected void OnToggleShop(ShowShopEventArgs args)
    {
        if (args.m_shopCode != Shops.Furniture)
        {
            return;
        }
        // The same event both opens and closes the window, so a second furniture ShowShopEvent
        // closes an open window.
        if (IsOpen)
        {
            Close();
        }
        else
        {
            Open();
        }
    }


    private void OnPressOpenIcon()
    {
    }
}
