/*
 * Inventory window built on the shop base class. It makes one tab per visible item type the
 * current player owns, and each tab lists those owned items as dress-up entries. Opening shows a
 * preview actor bound to the player's character and starts watching for a bank window. While a
 * bank window is open the item content is hidden, and it is shown again when that bank window
 * closes. Each bank handler disposes both tokens before it subscribes to the opposite event. A
 * ToggleInventoryEvent opens the window if it is closed and closes it if it is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalriTec.Mvvm;
using Services.GUIGenClass.Prefabs;
using UnityEngine;
using TalriTec.EventModel;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;

namespace Zallanex.ViewModels
{
    public class InventoryViewModel : BasicShopViewModel
    {
        [Inject]
        private IGameLogic GameLogicService { get; set; }
    
        override protected string GetShopName()
        {
            return Shops.Cloth;
        }

        /// <summary>
        /// Preview character: awake moves its renderer to the "Top layer" sorting layer, open shows
        /// it and the back action hides it.
        /// </summary>
        public IsometricActor m_actor;

        /// <summary>
        /// Live bank subscriptions, null when not subscribed; each is disposed and nulled by its
        /// Unsubscribe helper.
        /// </summary>
        SubscriptionToken bankOpenedToken_;
        SubscriptionToken bankClosedToken_;

        protected override void OnPostAwake()
        {
            base.OnPostAwake();

            EventAggregator.GetEvent<ToggleInventoryEvent>()
                .Subscribe(OnToggle);
            m_actor.renderer.sortingLayerName = "Top layer";
        }

        void UnsubscribeBankOpened_()
        {
            if (bankOpenedToken_ != null)
            {
                bankOpenedToken_.Dispose();
                bankOpenedToken_ = null;
            }
        }

        void UnsubscribeBankClosed_()
        {
            if (bankClosedToken_ != null)
            {
                bankClosedToken_.Dispose();
                bankClosedToken_ = null;
            }
        }

        /// <summary>
        /// Runs when a window that is a BankViewModel closes: the content comes back and tracking
        /// waits for the next bank window to open.
        /// </summary>
        void OnWindowClosedEvent_(WindowClosedEventArgs obj)
        {
            UnsubscribeBankClosed_();
            UnsubscribeBankOpened_();

            content.SetActive(true);
            bankOpenedToken_ = EventAggregator.GetEvent<WindowOpenedEvent>()
                .Subscribe(OnWindowOpenedEvent_, (args) => args.Window is BankViewModel);
        }

        /// <summary>
        /// Runs when a bank window opens: the item content is hidden and tracking switches to
        /// waiting for that kind of window to close.
        /// </summary>
        void OnWindowOpenedEvent_(WindowOpenedEventArgs args)
        {
            UnsubscribeBankClosed_();
            UnsubscribeBankOpened_();

            content.SetActive(false);
            bankClosedToken_ = EventAggregator.GetEvent<WindowClosedEvent>()
                .Subscribe(OnWindowClosedEvent_, (cargs) => cargs.Window is BankViewModel);
        }

        private void CreateBankTracking_()
        {
            // Any earlier open-subscription is disposed first, so repeated opens do not stack
            // handlers.
            UnsubscribeBankOpened_();
            bankOpenedToken_ = EventAggregator.GetEvent<WindowOpenedEvent>()
                .Subscribe(OnWindowOpenedEvent_, (args) => args.Window is BankViewModel);
        }

        protected override void OnOpen()
        {
            m_actor.gameObject.SetActive(true);
            // The preview actor is bound to the current player character's actor before Initialize
            // is called on it.
            m_actor.Actor = GameLogicService.CurrentPlayerCharacter.Actor;
            m_actor.Initialize();
            CreateBankTracking_();
            base.OnOpen();
        }

        protected override void OnClose()
        {
            // Both tokens are dropped so a closed inventory no longer reacts to bank windows.
            UnsubscribeBankClosed_();
            UnsubscribeBankOpened_();
            base.OnClose();
        }

        protected override void OnPressBack()
        {
            m_actor.gameObject.SetActive(false);
            base.OnPressBack();
        }
        
        protected void OnToggle(ToggleInventoryEventArgs eventArgs)
        {
            if (IsOpen)
            {
                Close();
                return;
            }
            Open();
        }
        override protected void OnCreateNewItemView(BasicShopItemViewModel newItem)
        {
            // The dress event is wired here, and the item's preview state is seeded from the
            // actor's current clothes.
            var inventoryItem = newItem as InventoryItemViewModel;
            inventoryItem.m_eventDress += OnDressItem;
            inventoryItem.OnChangePreview(m_actor.isometricActorLoader.Clothes);
        }

        override protected void OnFillContainer()
        {
            base.OnFillContainer();
        }

        override protected void Initialize()
        {
            // Tabs are rebuilt from the live inventory on each Initialize.
            m_arTabs = new List<BasicShopTabViewModel>();

            var inventory = NiftyInsert.Get<IGameLogic>().CurrentPlayerCharacter.GetInventory();
            // A set, so an item type held many times yields one tab; entries with no item or not
            // visible are skipped.
            var itemsTypes = new HashSet<ItemTypes>();
            foreach (var item in inventory.Items)
            {
                if (item.Item == null || item.Visible == false)
                    continue;

                itemsTypes.Add(item.Item.ItemType);
            }


            // Tabs follow each type's order value, e.g. types with order 2, 0, 1 appear as 0, 1,
            // 2.
            foreach (var tutem in itemsTypes.OrderBy(s => s.order))
            {
                BasicShopTabViewModel tab = InstantiateTab(m_tabsBar);
                tab.ShopItemType = tutem;
                tab.m_eventActivate += OnTabHandleClick;
                m_arTabs.Add(tab);
            }
            // With no visible items no tab exists and none is activated.
            if (m_arTabs.Count == 0)
                return;

            // An empty start code picks the first tab; otherwise the first tab whose type code
            // matches, or null if none matches.
            BasicShopTabViewModel activeViewModel = (m_strStartTypeItem == string.Empty) ?
                                                     m_arTabs.FirstOrDefault() :
                                                     m_arTabs.FirstOrDefault(s => s.ShopItemType.code == m_strStartTypeItem);   
            ActivateTab(activeViewModel);
        }

        override protected void FillContainer(ItemTypes itemType, bool bCallEndEvent)
        {
            // Each fill starts a fresh item list, and only visible entries whose type equals the
            // selected tab are added.
            m_arItems = new List<BasicShopItemViewModel>();
            var inventory = NiftyInsert.Get<IGameLogic>().CurrentPlayerCharacter.GetInventory();
            foreach (var item in inventory.Items)
            {
                if (item.Item == null || item.Visible == false)
                    continue;

                if (item.Item.ItemType != itemType)
                    continue;

                var newItem = (InventoryItemViewModel)InstantiateItem(m_itemsList);
                // Items flagged invisible are still listed, but with a grey icon.
                if (item.Item.invisible)
                    newItem.IconColor = Color.grey;
                newItem.SetShopItem(item.Item);
                OnCreateNewItemView(newItem);
                m_arItems.Add(newItem);
            }

            // Both scroll positions reset to 1, which for a Unity ScrollRect is the top edge
            // vertically and the right edge horizontally.
            m_scrollRect.horizontalNormalizedPosition = 1f;
            m_scrollRect.verticalNormalizedPosition = 1f;
            if (bCallEndEvent)
            {
                OnFillContainer();
            }
        }

        /// <summary>
        /// Dresses the preview actor in each clothes piece of the clicked item, then passes the
        /// actor's new clothes to every listed item so each can update its preview.
        /// </summary>
        private void OnDressItem(object sender, EventArgs e)
        {
            var item = sender as BasicShopItemViewModel;
            foreach (var cl in item.ShopItem.ClothesItem)
            {
                m_actor.isometricActorLoader.Dress(cl);
            }
            foreach (var shopItem in m_arItems)
            {
                InventoryItemViewModel curr = shopItem as InventoryItemViewModel;
                curr.OnChangePreview(m_actor.isometricActorLoader.Clothes);
            }
        }

        protected override BasicShopTabViewModel InstantiateTab(Transform parent)
        {
            return GenClassTextPrefab.CreateIn<GenClassInventoryTab, BasicShopTabViewModel>(parent);
        }

        protected override BasicShopItemViewModel InstantiateItem(Transform parent)
        {
            return GenClassTextPrefab.CreateIn<GenClassInventoryItem, BasicShopItemViewModel>(parent);
        }
    }
}
