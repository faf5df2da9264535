/*
 * Dialog that reports how much of one resource is missing and offers the bank. ShowRookEvent
 * stores the item and a buy callback and opens the dialog; opening clears the callback and fills
 * the icon, the shortfall text and the bank item's payment position for that resource. The
 * callback survives closing in three ways: the bank button passes it on in a ToggleBankEvent, the
 * bank item's button puts it back after Close, and PurchaseSuccessfulEvent posts it once to the
 * dispatcher and clears it. Any ToggleBankEvent also closes this dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Infrastructure;
using Ninject;

using Services.GUIGenClass.Prefabs;

namespace Zallanex.ViewModels
{
    public class RookViewModel : GuiWidgetViewModel
    {

        public Button closeButton;

        public Button bankButton;

        public BankItemViewModel bankitem;

        public Text text;

        public Image icon;
        private RacketeerItem item;

    private Action onBuyAction;
    private TalriTec.EventModel.SubscriptionToken onActionSubscription;

        [Inject]
        private MhlAmfTestDataContext DataContext { get; set; }

        [Inject]
        private IGameLogic GameLogic { get; set; }

    	[Inject]
    	private IGuiIconsService GuiIconsService { get; set; }

        protected override void OnPostAwake()
        {
            EventAggregator.GetEvent<ShowRookEvent>().Subscribe(OnShowRook);
            EventAggregator.GetEvent<ToggleBankEvent>().Subscribe(args=>Close());

            // The callback is taken and cleared before it is posted, so one purchase runs it at
            // most once, and it runs later on the dispatcher rather than inside the handler.
            EventAggregator.GetEvent<PurchaseSuccessfulEvent>().Subscribe(args =>
            {
                if(onBuyAction != null)
                {
                    Action action = onBuyAction;
                    onBuyAction = null;

                    TalriTec.Threading.Dispatcher.Current.PostTask(action);
                }
                
            });


            closeButton.onClick.AddListener(OnToggleRook);
            bankButton.onClick.AddListener(OnBankButton);
            // Close runs Cleanup, which clears onBuyAction, so the callback is saved and restored
            // for a later PurchaseSuccessfulEvent.
            bankitem.button.onClick.AddListener(()=>{ Action action = onBuyAction; Close(); onBuyAction = action; });
        }

        private void OnToggleRook()
        {
            IsOpen = !IsOpen;
        }

        private void OnShowRook(ShowRookEventArgs args)
        {
            item = args.Item;
            
            Open();

            // Assigned after Open because Initialize, reached through OnOpen, sets onBuyAction to
            // null.
            onBuyAction = args.OnBuyAction;
            
        }

        private void OnBankButton()
        {
            // Captured before Close clears it, then passed along in the ToggleBankEvent.
            Action action = onBuyAction;
            Close();
            EventAggregator.GetEvent<ToggleBankEvent>().Publish(new ToggleBankEventArgs(action));
        }

        private void Initialize()
        {
            onBuyAction = null;
            UpdateView();
        }

        private PaymentPositions SelectPaymentPosition()
        {
            string name = PlatformUtility.GetPlatformName();
            var platform = DataContext.enums.platforms[name];

            var items = new List<PaymentPositions>();

            foreach (PaymentPositions pp in DataContext.paymentPositions.Values)
            {
                if (pp.MoneyType.Stat.code != item.Currency.code || pp.platform != platform)
                    continue;

                items.Add(pp);
            }
            items.Sort((p1, p2) => p1.amount.CompareTo(p2.amount));

            // Uses the full requested item.Amount rather than the shortfall; e.g. position amounts
            // 10, 50 and 100 with a request of 30 pick 50, and a request above 100 falls back to
            // 100.
            PaymentPositions res = items.FirstOrDefault(p => p.amount >= item.Amount);
            if (res == null)
                res = items.Last();

            return res;
        }

        private void UpdateView()
        {
            // Nothing is filled until ShowRookEvent has supplied an item.
            if (item == null)
                return;

            bankitem.PaymentPosition = SelectPaymentPosition();
            GuiIconsService.InitializeImage(ref icon, item.Currency.StatIcon.MinigameSmallIcon.image);

            GameStatistic si = GameLogic.GetStatistic(item.Currency.code);
            // The shortfall is the requested amount minus the current stat, and it is zero or
            // negative when the player already has enough.
            int missedItem = item.Amount - si.Value;
            text.text = string.Format("Недостаточно ресурса: {0}", missedItem);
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
        }
    }
}
