/*
 * Builds a shop window from the shop data in Context. Opening subscribes to buy events and calls
 * Initialize, which creates one tab per item type, plus an optional all-items tab, and then
 * activates a starting tab. Activating a tab fills m_itemsList with item views through
 * FillContainer. Switching tabs or completing a purchase destroys the current item views and fills
 * the list again. Subclasses supply the shop name, the tab and item prefabs, and a hook for each
 * new item view; closing disposes the subscription and destroys every tab and item view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallanex.Events;
using Zallanex.Extensions;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.ViewModels.World;
using Zallanex.ViewModels;
using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using TalriTec.Mvvm;
using TalriTec.Threading;
using UnityEngine;
using Zallanex.Services;
using UnityEngine.UI;

public abstract class BasicShopViewModel : GuiWidgetViewModel
{
    public Button m_back;
    public Transform m_tabsBar;
    public RectTransform m_itemsList;
    public ScrollRect m_scrollRect;
    public bool m_bCreateTabShowAllItems;
    public Text m_header;
    /// <summary>
    /// Rebuilt by Initialize on each open and emptied by Clear on close.
    /// </summary>
    protected List<BasicShopTabViewModel> m_arTabs;
    /// <summary>
    /// Created lazily by FillContainer and kept across tab switches; only its contents are
    /// destroyed and cleared.
    /// </summary>
    protected List<BasicShopItemViewModel> m_arItems;

    /// <summary>
    /// Held from OnOpen until OnClose or OnDestruction, so OnItemBought_ reacts only while the shop
    /// is open.
    /// </summary>
    private TalriTec.EventModel.SubscriptionToken onBuySubscription_;

    /*-----------------------------------------------*/
    public List<BasicShopTabViewModel> Tabs { get { return m_arTabs; } }
    /*-----------------------------------------------*/
    public List<BasicShopItemViewModel> Items { get { return m_arItems; } }
    /*-----------------------------------------------*/
    [Ninject.Inject]
    protected ZallanexAmfTestDataContext Context { get; set; }
    /*-----------------------------------------------*/
    protected string m_strStartTypeItem = string.Empty;
    #region Methods
    /*-----------------------------------------------*/
    protected override void OnAwake()
    {
        // Any inspector value is overwritten here; to get the all-items tab, a subclass must set
        // this flag again after this runs.
        m_bCreateTabShowAllItems = false;
    }
    /*-----------------------------------------------*/
    protected override void OnPostAwake()
    {
        m_back.onClick.AddListener(OnPressBack);
    }
    /*-----------------------------------------------*/
    protected override void OnOpen()
    {
        onBuySubscription_ = EventAggregator.GetEvent<Zallanex.Events.OnBuyItemEvent>().Subscribe(OnItemBought_);
        // The subscription is made before Initialize builds the tabs.
        Initialize();
    }
    /*-----------------------------------------------*/
    protected override void OnClose()
    {
        if (onBuySubscription_ != null) {
            onBuySubscription_.Dispose();
            onBuySubscription_ = null; 
        }
        // Clear runs after the subscription is gone, so a delayed refresh from OnItemBought_ can't
        // be queued by a later purchase.
        Clear();
        EventAggregator.GetEvent<ClosePopupEvent>().Publish();
    }
    /*-----------------------------------------------*/
    protected virtual void OnFillContainer()
    {

    }
    /*-----------------------------------------------*/
    protected override void OnDestruction()
    {
        // Covers the case where the widget is destroyed while still open and OnClose never ran.
        if (onBuySubscription_ != null) {
            onBuySubscription_.Dispose();
            onBuySubscription_ = null;
        }
        base.OnDestruction();
    }
    /*-----------------------------------------------*/
    protected virtual void OnPressBack()
    {
        Close();
    }
    /*-----------------------------------------------*/
    protected abstract string GetShopName();
    /*-----------------------------------------------*/
    protected virtual BasicShopTabViewModel InstantiateTab(Transform parent)
    {
        // The default returns null, so a subclass must override this, for example with the generic
        // InstantiateTab<T>.
        Log.Error("Obsolete prefab instantiation method. Override method InstantiateTab!");
        return null;
    }
    /*-----------------------------------------------*/
    protected virtual BasicShopItemViewModel InstantiateItem(Transform parent) 
    {
        Log.Error("Obsolete prefab instantiation method. Override method InstantiateItem!");
        return null;
    }
    /*-----------------------------------------------*/
    protected BasicShopItemViewModel InstantiateItem<T>(Transform parent) where T: GenClassTextPrefab, new ()
    {
        return GenClassTextPrefab.CreateIn<T, BasicShopItemViewModel>(parent);
    }
    /*-----------------------------------------------*/
    protected BasicShopTabViewModel InstantiateTab<T>(Transform parent) where T: GenClassTextPrefab, new ()
    {
        return GenClassTextPrefab.CreateIn<T, BasicShopTabViewModel>(parent);
    }
    /*-----------------------------------------------*/
    protected virtual void Initialize() 
    {
        m_arTabs = new List<BasicShopTabViewModel>();        
        var shop = Context.shops[GetShopName()];
        var tabsHashSet = shop.ItemTypesShop;
        if(m_header != null) {
            m_header.text = shop.title;
        }

        BasicShopTabViewModel allItemTab = null;
        // The all-items tab is created first but appended to m_arTabs last, so the default start
        // tab is the lowest-order item type.
        if(m_bCreateTabShowAllItems) {
            allItemTab = InstantiateTab(m_tabsBar);
            allItemTab.name = "All items";
        }

        foreach (var tab in tabsHashSet.OrderBy(s => s.order)) {
            var itemTab = InstantiateTab(m_tabsBar);
            itemTab.ShopItemType = tab;
            itemTab.m_eventActivate += OnTabHandleClick;
            m_arTabs.Add(itemTab);
        }

        if(allItemTab != null) {
            RectTransform rcAllTrans = allItemTab.GetComponent<RectTransform>();
            rcAllTrans.SetParent(m_tabsBar, false);
            // A null ShopItemType marks this as the all-items tab for ActivateTab.
            allItemTab.ShopItemType = null;
            allItemTab.m_eventActivate += OnTabHandleClick;
            m_arTabs.Add(allItemTab);
        }

        if(m_arTabs.Count != 0) {    
            // An empty m_strStartTypeItem picks the first tab; otherwise the tab whose type code
            // matches is picked. For example, with "hats" and no tab coded "hats", the fallback
            // below picks the first tab.
            BasicShopTabViewModel startItem = (m_strStartTypeItem == string.Empty) ? m_arTabs.FirstOrDefault() : m_arTabs.FirstOrDefault(s => s.ShopItemType != null && s.ShopItemType.code == m_strStartTypeItem);
            if (startItem == null)
                startItem = m_arTabs.FirstOrDefault();
            ActivateTab(startItem);
        }
    }
    /*-----------------------------------------------*/
    private void Clear() 
    {
        if(m_arTabs != null) {
            // Tab and item views are destroyed together with their GameObjects; the lists are kept
            // and only emptied.
            foreach (var tab in m_arTabs) Destroy(tab.gameObject);                      
            m_arTabs.Clear();
        }

        if(m_arItems != null) {
            foreach (var item in m_arItems)
                Destroy(item.gameObject);
            m_arItems.Clear();
        }
    }
    /*-----------------------------------------------*/
    protected virtual void ActivateTab(BasicShopTabViewModel currTab)
    {
        currTab.Actived = true;
        // The all-items tab fills the container with every item type in order and suppresses each
        // per-type end event, so OnFillContainer runs only once at the end.
        if(currTab.ShopItemType == null && m_bCreateTabShowAllItems) {
            Shops shop = Context.shops[GetShopName()];
            var tabsHashSet = shop.ItemTypesShop;        

            foreach (var tab in tabsHashSet.OrderBy(s => s.order)) {
                FillContainer(tab, false);
            }

            OnFillContainer();
        }
        else { 
            FillContainer(currTab.ShopItemType, true);
        }
    }
    /*-----------------------------------------------*/
    private void OnItemBought_(Zallanex.Events.OnBuyItemEventArgs obj)
    {       
        // The refresh runs 300 ms later through the current Dispatcher rather than inside the
        // event handler.
        var d = Dispatcher.Current;
        d.PostTask(new Action(() => {   
            var tab = m_arTabs.FirstOrDefault(s => s.Actived);
            if (tab != null) {
                foreach (var item in m_arItems)
                    Destroy(item.gameObject);
                m_arItems.Clear();

                // The active tab is deactivated and activated again, so FillContainer rebuilds its
                // items and reads each IsBought state afresh.
                tab.Actived = false;
                ActivateTab(tab);
            }
        }), TimeSpan.FromMilliseconds(300));
    }
    /*-----------------------------------------------*/
    protected void OnTabHandleClick(object sender, EventArgs e)
    {
        // Clears the currently active tab first; if the sender is that same tab, it is rebuilt.
        BasicShopTabViewModel tab = m_arTabs.FirstOrDefault(s => s.Actived);
        if (tab != null) {
            foreach (var item in m_arItems)
                Destroy(item.gameObject);
            m_arItems.Clear();

            tab.Actived = false;
        }

        // If the sender is not a shop tab, the items are still cleared but no tab becomes active.
        BasicShopTabViewModel currTab = sender as BasicShopTabViewModel;
        
        if (currTab != null)
        {
            ActivateTab(currTab);
        }
    }
    /*-----------------------------------------------*/
    protected virtual void FillContainer(ItemTypes itemType, bool bCallEndEvent)
    {
        if (m_arItems == null)
            m_arItems = new List<BasicShopItemViewModel>();
        foreach (var item in itemType.ItemsItemType.OrderBy(ss => ss.order)) {
            // An item is skipped when it has an availability condition and that condition
            // evaluates to false; items without a condition are always shown.
            if(item.availablityCondition.IsSet && !item.availablityCondition.Value.Invoke<bool>().Value)
                continue;

            BasicShopItemViewModel itemBM = InstantiateItem(m_itemsList);                
            itemBM.SetShopItem(item);
            // The subclass hook runs after SetShopItem, so it sees the item data, and before
            // SetBought.
            OnCreateNewItemView(itemBM);
            if(item.IsBought)
                itemBM.SetBought();
            
            m_arItems.Add(itemBM);
        }    

        // In a Unity ScrollRect, normalized position 1 is the right edge and the top, so each
        // refill scrolls back to the top.
        m_scrollRect.horizontalNormalizedPosition = 1.0f;
        m_scrollRect.verticalNormalizedPosition = 1.0f;

        if(bCallEndEvent)
            OnFillContainer();
    }
    /*-----------------------------------------------*/
    protected abstract void OnCreateNewItemView(BasicShopItemViewModel newItem);
   
    /*-----------------------------------------------*/
    #endregion
}
