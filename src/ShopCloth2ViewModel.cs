/*
 * Clothes shop window that opens and closes on ShowShopEvent for every shop code except furniture.
 * It shows the player character on m_actor, or the sport version of the character for the sport
 * shop. A dress request from an item puts that item's clothes on the actor, and the items whose
 * clothes the actor now wears are collected in m_activePreview by clothing type. While the window
 * is open, the actor is hidden whenever a bank or Rook window opens and is shown again when that
 * window closes. Leaving with previewed, unbought, priced items shows an exit dialog instead of
 * closing.
 */
using System;
using TalriTec.Extensions;
using TalriTec.EventModel;
using TalriTec.Mvvm;
using Zallanex;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Ninject;
using UnityEngine;
using Zallanex.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Services.GUIGenClass.Prefabs;
using System.Collections;

/// <summary>
/// View представляет окно одежды, имеющее вкладки и шоп айтемы
/// </summary>
public class ShopCloth2ViewModel : BasicShopViewModel
{
    public IsometricActor m_actor;
    public bool SportShop
    {
        get; 
        private set;
    }
    private string m_shopCode;

    private ShopCloth2ExitDialog m_exitDlg;

    /// <summary>
    /// Maps a clothing type id to the shop item last found previewing that type. It is filled by
    /// OnChangePreview and cleared only in OnClose.
    /// </summary>
    private Dictionary<int, Items> m_activePreview = new Dictionary<int, Items>();

    [Inject]
    private IGameLogic GameLogic { get; set; }

    /// <summary>
    /// While the shop is open, only one of these two tokens is live at a time: one waits for a bank
    /// or Rook window to open, the other for it to close.
    /// </summary>
    private SubscriptionToken bankOpenedToken_;
    private SubscriptionToken bankClosedToken_;

    protected override string GetShopName()
    {
        // Null until the first non-furniture ShowShopEvent arrives.
        return m_shopCode;
    }

    protected override void OnPostAwake()
    {
        base.OnPostAwake();

        EventAggregator.GetEvent<ShowShopEvent>().Subscribe(OnToggleShop);

        m_actor.renderer.sortingLayerName = "Top layer";
    }


    private void UnsubscribeBankOpened_()
    {
        if (bankOpenedToken_ != null)
        {
            bankOpenedToken_.Dispose();
            bankOpenedToken_ = null;
        }
    }

    private void UnsubscribeBankClosed_()
    {
        if (bankClosedToken_ != null)
        {
            bankClosedToken_.Dispose();
            bankClosedToken_ = null;
        }
    }

    /// <summary>
    /// A bank or Rook window has closed, so the actor is shown again and the code goes back to
    /// waiting for the next open. Both tokens are dropped first so that no subscription is doubled.
    /// </summary>
    private void OnWindowClosedEvent_(WindowClosedEventArgs obj)
    {
        UnsubscribeBankClosed_();
        UnsubscribeBankOpened_();

        m_actor.gameObject.SetActive(true);

        bankOpenedToken_ = EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe(OnWindowOpenedEvent_, args => (args.Window is BankViewModel || args.Window is RookViewModel));
    }

    /// <summary>
    /// A bank or Rook window has opened, so the actor is hidden and the code waits for that kind of
    /// window to close.
    /// </summary>
    private void OnWindowOpenedEvent_(WindowOpenedEventArgs args)
    {
        UnsubscribeBankClosed_();
        UnsubscribeBankOpened_();

        m_actor.gameObject.SetActive(false);

        bankClosedToken_ = EventAggregator.GetEvent<WindowClosedEvent>().Subscribe(OnWindowClosedEvent_, cargs => (cargs.Window is BankViewModel || cargs.Window is RookViewModel));
    }

    private void CreateBankTracking_()
    {
        UnsubscribeBankOpened_();
        bankOpenedToken_ = EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe(OnWindowOpenedEvent_, args => (args.Window is BankViewModel || args.Window is RookViewModel));
    }

    protected override void OnOpen()
    {
        // The exit dialog is created on each opening and destroyed in OnClose.
        m_exitDlg = GenClassTextPrefab.CreateIn<GenClassShopClothExitDlg, ShopCloth2ExitDialog>(this.transform);
        m_exitDlg.gameObject.SetActive(false);

        m_actor.gameObject.SetActive(true);
        
        // SportShop is set in OnToggleShop before Open runs, so the actor matches the shop code.
        m_actor.Actor = SportShop
                        ? GameLogic.CurrentPlayerCharacter.Actor.SportActor
                        : GameLogic.CurrentPlayerCharacter.Actor;
        m_actor.Initialize();
        
        CreateBankTracking_();
        

        base.OnOpen();

        Logger.AddRecord("[ShopCloth2ExitDialog] OnOpen", Logger.LoggerLevel.WARNING);

        EventAggregator.GetEvent<ShopClothOpenEvent>().Publish(null);
    }

    protected override BasicShopTabViewModel InstantiateTab(Transform parent)
    {
        return InstantiateTab<GenClassShopClothTab>(parent);
    }

    protected override BasicShopItemViewModel InstantiateItem(Transform parent)
    {
        return InstantiateItem<GenClassShopClothItem>(parent);
    }

    protected override void OnClose()
    {
        UnsubscribeBankClosed_();
        UnsubscribeBankOpened_();
        EventAggregator.GetEvent<ShopClothClosedEvent>().Publish();

        m_activePreview.Clear();

        if (m_exitDlg != null)
        {
            GameObject.Destroy(m_exitDlg.gameObject);
        }
        
        base.OnClose();
    }

    protected override void OnPressBack()
    {
        m_actor.gameObject.SetActive(false);

        // Only unbought items that have a Currency count.
        var products = GetNotBoughtPreviewItems().Where(item => item.Currency != null);

        // If the actor wore any such items, the dialog lists them and the window stays open, with
        // the actor still hidden.
        if (!products.IsEmpty())
        {
            EventAggregator.GetEvent<ClosePopupEvent>().Publish();

            m_exitDlg.SetItems(products);
            m_exitDlg.gameObject.SetActive(true);
        }
        else
        {
            base.OnPressBack();
        }
    }

    protected override void ActivateTab(BasicShopTabViewModel currTab)
    {
        base.ActivateTab(currTab);

        EventAggregator.GetEvent<ShopTabActivatedEvent>().Publish(null);
    }

    protected void OnToggleShop(ShowShopEventArgs eventArgs)
    {
        // Furniture is handled by ShopFurnitureViewModel; any other code, such as Shops.Sport,
        // toggles this window.
        if (eventArgs.m_shopCode == Shops.Furniture)
        {
            return;
        }
        m_shopCode = eventArgs.m_shopCode;
        if (m_shopCode == Shops.Sport)
        {
            SportShop = true;
        }
        else
        {
            SportShop = false;
        }
        if (IsOpen)
        {
            Close();
        }
        else
        {
            Open();
        }
    }



    protected override void OnCreateNewItemView(BasicShopItemViewModel newItem)
    {
        var itemShopVM = newItem as ShopCloth2ItemViewModel;
        if (itemShopVM == null)
        {
            return;
        }

        itemShopVM.m_eventDress += OnDressItem;
    }

    private void OnChangePreview()
    {
        foreach (BasicShopItemViewModel item in m_arItems)
        {
            var clothItem = item as ShopCloth2ItemViewModel;
            if (clothItem == null)
            {
                continue;
            }

            // If two items both hold a cloth with type id 3, the one that comes later in m_arItems
            // wins that slot.
            Items preview = clothItem.OnChangePreview(m_actor.isometricActorLoader.Clothes);

            if (preview != null)
            {
                foreach (var cloth in preview.ClothesItem)
                {
                    m_activePreview[cloth.ClothType.id] = preview;
                }
            }
        }
    }

    private void OnDressItem(object sender, EventArgs e)
    {
        var item = sender as BasicShopItemViewModel;
        foreach (var cloth in item.ShopItem.ClothesItem)
        {
            m_actor.isometricActorLoader.Dress(cloth);
        }

        OnChangePreview();
    }

    private IEnumerable<Items> GetNotBoughtPreviewItems()
    {
        return m_activePreview.Values.Where(item => !item.IsBought);
    }
}
