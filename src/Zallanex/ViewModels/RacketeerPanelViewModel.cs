/*
 * Lists racketeer items and offers to buy them all at once. UpdateView creates one item view per
 * item inside container and shows the large currency icon of the item with the biggest amount. It
 * then refreshes the buy button, whose click raises ButtonClick. UpdateBankButton totals the price
 * and enables the button only when the player's currency covers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Ninject;
using Services.GUIGenClass.Prefabs;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class RacketeerPanelViewModel : ViewModelBase
    {
        [Inject]
        private IGameLogic GameLogic_
        {
            get; set;
        }

        [Inject]
        private IGuiIconsService GuiIconsService_
        {
            get; set;
        }

        [Inject]
        private MhlAmfTestDataContext DataContext_
        {
            get;
            set;
        }

        public Button buy;
        public Text buyText;
        public Image buyImage;
        public RectTransform container;
        public Image icon;

        public int Price { get; set; }

        public RacketeerItem[] Items { get; set; }

        private List<RacketeerItemViewModel> itemsViews;

        public event EventHandler ButtonClick;

        protected override void OnPostAwake()
        {
            base.OnPostAwake();
        }

        public void UpdateView(RacketeerItem[] items)
        {
            Items = items;
            itemsViews = new List<RacketeerItemViewModel>();
            // max starts at the first item and is replaced only by a strictly larger amount. With
            // amounts 3, 5, 5, the second item wins.
            var max = Items.FirstOrDefault();
            foreach (var racketeerItem in items)
            {
                var item = GenClassTextPrefab.CreateIn<GenClassRacketeerItem, RacketeerItemViewModel>(container.transform);
                item.transform.localScale = Vector3.one;
                item.Item = racketeerItem;
                itemsViews.Add(item);

                if (max == null || max.Amount < racketeerItem.Amount)
                {
                    max = racketeerItem;
                }
            }

            if (max != null)
            {
                GuiIconsService_.InitializeImage(ref icon, max.Currency.StatIcon.MinigameLargeIcon.image);
            }

            UpdateBankButton();
            // The click handler raises ButtonClick with this panel as the sender and null
            // arguments.
            buy.onClick.AddListener(OnBankButton);
        }

        private void OnBankButton()
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, null);
            }
        }

        public void UpdateBankButton()
        {
            // Until UpdateView has supplied items, the button is left as it is.
            if ( Items == null ) return;

            var currency = GameLogic_.GetStatistic(Stats.currency);
            Price = ItemsPrice(Items);
            GuiIconsService_.InitializeImage(ref buyImage, DataContext_.stats[Stats.currency].StatIcon.MinigameSmallIcon.image);
            buyText.text = String.Format("Купить за {0}", Price);
            // With a price of 150 and 120 currency, the button stays non-interactable.
            buy.interactable = currency.Value >= Price;
        }

        private int ItemsPrice(RacketeerItem[] items)
        {
            var price = 0;
            foreach (var racketeerItem in items)
            {
                // Adds unit price times amount for each item. Items (10, 3) and (20, 2) cost 70.
                price += racketeerItem.Currency.price*racketeerItem.Amount;
            }
            return price;
        }
    }
}
