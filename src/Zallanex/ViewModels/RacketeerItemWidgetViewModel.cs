/*
 * Dialog that offers to buy resources needed for a purchase. ShowRacketeerEvent stores the
 * requested items, a one-option flag and a buy callback, then opens the dialog. Opening rebuilds
 * the panels: one for the full list and, unless one option was requested, a second for only the
 * shortfall against the player's current stats when that differs from the full list. A panel
 * button spends currency through the sales helper, adds the amounts to the matching stats, runs
 * the callback and closes. Currency changes refresh every panel's button.
 */
using TalriTec.FancyAmf;
using TalriTec.Infrastructure;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Services.GUIGenClass.Prefabs;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class RacketeerViewModel : GuiWidgetViewModel
    {
        public Button closeButton;

        public BankItemViewModel bankitem;

        public Text text;

        public RectTransform layout;

        private List<RacketeerPanelViewModel> racketeerPanels_;

        private bool oneOption_;

        private RacketeerItem[] items_;

    private Action onBuyAction;


        [Inject]
        private MhlAmfTestDataContext DataContext { get; set; }

        [Inject]
        private IGameLogic GameLogic { get; set; }

    	[Inject]
    	private IGuiIconsService GuiIconsService { get; set; }		

        protected override void OnPostAwake()
        {
            racketeerPanels_ = new List<RacketeerPanelViewModel>();

            EventAggregator.GetEvent<ToggleRacketeerEvent>().Subscribe(OnToggleRacketeer);
            EventAggregator.GetEvent<ShowRacketeerEvent>().Subscribe(OnShowRacketeer);

            closeButton.onClick.AddListener(OnToggleRacketeer);
            // Only changes to the currency stat reach the handler, and they are delivered on the
            // UI thread.
            EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnMoneyChanged, TalriTec.EventModel.ThreadOption.UIThread, args => args.Attribute.Code == Stats.currency);
        }

        private void OnToggleRacketeer()
        {
            // The close button shares this toggle, so pressing it while the dialog is open closes
            // it.
            IsOpen = !IsOpen;
        }

        private void OnShowRacketeer(ShowRacketeerEventArgs args)
        {
            items_ = args.Items;
            oneOption_ = args.OneOption;

            Open();

            // Assigned after Open because OnOpen leads to Cleanup, which resets onBuyAction; set
            // any earlier, the callback would be wiped.
            onBuyAction = args.OnBuyAction;
        }

        [Inject]
        private IContextSalesHelper ContextSalesHelper { get; set; }

        void OnBankButton(object sender, EventArgs e)
        {
            var p = sender as RacketeerPanelViewModel;
            if (p == null)
                return;

            int price = p.Price;
            GameStatistic currency = GameLogic.GetStatistic(Stats.currency);
            // With too little currency, only the panel's button state is refreshed and nothing is
            // spent.
            if (currency.Value < price)
            {
                p.UpdateBankButton();
                return;
            }


            foreach (RacketeerItem ri in p.Items)
            {
                // Each item costs Amount times its currency price; e.g. 3 units at price 5 spend
                // 15.
                ContextSalesHelper.SpendResource( currency.Statistic, ri.Amount * ri.Currency.price, ri.Currency.id, ri.Amount, false );

                GameStatistic item = GameLogic.GetStatistic(ri.Currency.code);
                // The bought amount is added straight to the matching stat.
                item.Value += ri.Amount;
                
            }

            // The callback runs before Close, because Close runs Cleanup, which clears
            // onBuyAction.
            if(onBuyAction!=null)
                onBuyAction();

            Close();
        }

        private void OnMoneyChanged(PlayerStatChangedEventArgs args)
        {
            foreach (RacketeerPanelViewModel p in racketeerPanels_)
                p.UpdateBankButton();
        }

        private void Initialize()
        {
            UpdateView();
        }

        private void UpdateView()
        {
            // Old panels are destroyed first, so reopening never stacks panels from an earlier
            // opening.
            Cleanup();

            bankitem.PaymentPosition = SelectPaymentPosition();

            RacketeerPanelViewModel p = GenClassTextPrefab.CreateIn<GenClassRacketeerPanel, RacketeerPanelViewModel>(layout);
            // Index 0 puts the panel first in the layout; the shortfall panel is added later the
            // same way and so ends up ahead of it.
            p.GetComponent<RectTransform>().SetSiblingIndex(0);

            p.UpdateView(items_);
            racketeerPanels_.Add(p);
            p.ButtonClick += OnBankButton;

            if (!oneOption_)
            {
                var missedItems = new List<RacketeerItem>();

                foreach (RacketeerItem ri in items_)
                {
                    GameStatistic item = GameLogic.GetStatistic(ri.Currency.code);
                    // Shortfall per item: wanting 10 while owning 4 gives 6, and items already
                    // covered are left out.
                    int diff = ri.Amount - item.Value;
                    if (diff > 0)
                        missedItems.Add(new RacketeerItem(ri.Currency, diff));
                }

                var currentItems = items_.ToList();

                // hight is true when the shortfall list differs from the full list in count, or at
                // any index in amount or currency id; e.g. owning none of every item makes the
                // lists equal, so no second panel is added.
                bool hight = missedItems.Count != currentItems.Count;
                if (missedItems.Count == currentItems.Count)
                {
                    for (int i = 0; i < currentItems.Count; i++)
                        if (currentItems[i].Amount != missedItems[i].Amount || currentItems[i].Currency.id != missedItems[i].Currency.id)
                        {
                            hight = true;
                            break;
                        }
                }

                if (missedItems.Count > 0 && hight)
                {
                    RacketeerPanelViewModel p1 = GenClassTextPrefab.CreateIn<GenClassRacketeerPanel, RacketeerPanelViewModel>(layout);
                    p1.GetComponent<RectTransform>().SetSiblingIndex(0);

                    p1.UpdateView(missedItems.ToArray());
                    p1.ButtonClick += OnBankButton;

                    racketeerPanels_.Add(p1);
                }
            }
        }

        private PaymentPositions SelectPaymentPosition()
        {
            string name = PlatformUtility.GetPlatformName();
            var platform = DataContext.enums.platforms[name];

            var items = new List<PaymentPositions>();

            foreach (PaymentPositions pp in DataContext.paymentPositions.Values)
            {
                if (pp.MoneyType.Stat.code != Stats.currency || pp.platform != platform)
                    continue;

                items.Add(pp);
            }

            // Sorted by ascending amount so the search below finds the smallest position that
            // covers the price.
            items.Sort((p1, p2) => p1.amount.CompareTo(p2.amount));

            int price = 0;
            foreach (RacketeerItem ri in items_)
            {
                // The total sums price times amount over all requested items; e.g. 2×50 + 1×30 =
                // 130.
                price += ri.Currency.price * ri.Amount;
            }

            // Picks the smallest position whose amount reaches the total, or the largest position
            // if none does; with no positions for this platform and currency, Last() throws
            // InvalidOperationException.
            PaymentPositions item = items.FirstOrDefault(p => p.amount >= price);
            if (item == null)
                item = items.Last();

            return item;
        }

        protected override void OnOpen()
        {
            Initialize();
        }

        protected override void OnClose()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            onBuyAction = null;

            foreach(RacketeerPanelViewModel p in racketeerPanels_)
            {
                // Null or destroyed panels are skipped, and DestroyImmediate removes the rest at
                // once so they do not share the layout with rebuilt panels.
                if (p != null && p.gameObject != null)
                    DestroyImmediate(p.gameObject);
            }
            racketeerPanels_.Clear();
        }
    }
}
