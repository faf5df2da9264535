/*
 * Popup describing either a stat or an item. StatPopupEvent and ItemPopupEvent fill in the title,
 * description and icon and then open it. ClosePopupEvent, the close button or the bank button
 * close it. Opening turns cinematic mode on and closing turns it off, each only when the command
 * allows it. Closing also clears the stored icon handle.
 */
using System;
using TalriTec.Infrastructure;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Action = System.Action;

namespace Zallanex.ViewModels
{
    public class StatPopup : GuiWidgetViewModel
    {
        [Inject]
        public MhlAmfTestDataContext DataContext
        {
            get; set;
        }

        public Text m_statTitle;
        public Text m_statType;
        public Text m_statDescription;
        public Image m_statIcon;
        public Shader m_colorizeShader;
        public Button m_bankButton;
        public Button m_closeButton;

        protected IAssetHandle<AssetBundle> m_iconAsset;

        private Action buttonAction_;

        [Inject]
        private IGuiIconsService IconsService
        {
            get; set;
        }

        [Inject]
        public IAssetManager AssetManger
        {
            get; set;
        }

        protected override void OnPostAwake()
        {
            AddSubscription(EventAggregator.GetEvent<StatPopupEvent>().Subscribe(OnStatPopupEvent));
            AddSubscription(EventAggregator.GetEvent<ItemPopupEvent>().Subscribe(OnItemPopupEvent));
            AddSubscription(EventAggregator.GetEvent<ClosePopupEvent>().Subscribe(OnClosePopupEvent));

            // The bank button is optional; every use of it is null-checked.
            if (m_bankButton != null)
            {
                m_bankButton.onClick.AddListener(OnShowBank);
            }

            m_closeButton.onClick.AddListener(Close);
        }

        private void OnItemPopupEvent(ItemPopupEventArgs obj)
        {
            Items item = obj.m_item;
            m_statTitle.text = item.title;
           
            string itemDescr = item.description;
            m_statDescription.text = itemDescr;

            // Item icons load through ShopIconTool with the colorize shader, and the asset handle
            // is kept in m_iconAsset. Items never show the bank button.
            ShopIconTool.TryLoadImage(item, m_statIcon, out m_iconAsset, m_colorizeShader);

            if (m_bankButton != null)
            {
                m_bankButton.gameObject.SetActive(false);
            }
            Open();
        }

        private void OnStatPopupEvent(StatPopupEventArgs obj)
        {
            // The previous handle is dropped first. If the stat has no GUI icon, the icon from the
            // last popup stays on screen.
            m_iconAsset = null;
            Stats stat = obj.Stat;
            m_statTitle.text = stat.title;
            m_statDescription.text = stat.description;

            if (stat.StatIcon != null && stat.StatIcon.GuiIcon != null)
            {
                // The default material is restored before the stat's GUI icon is loaded.
                m_statIcon.material = m_statIcon.defaultMaterial;
                IconsService.InitializeImage(ref m_statIcon, stat.StatIcon.GuiIcon.image);
            }

            if (m_bankButton != null)
            {
                // The action is stored only when Bank is true. Otherwise the earlier action is
                // kept, but the button is hidden.
                m_bankButton.gameObject.SetActive(obj.Bank);
                if (obj.Bank)
                {
                    buttonAction_ = obj.ButtonBankAction;
                }
            }
            Open();
        }

        private void OnClosePopupEvent()
        {
            Close();
        }

        public void OnShowBank()
        {
            // With no stored action, the popup publishes ToggleBankEvent with the "bank_resource"
            // key. Either way it then closes.
            if (buttonAction_ != null)
            {
                buttonAction_();
            }
            else
            {
                EventAggregator.GetEvent<ToggleBankEvent>().Publish(new ToggleBankEventArgs("bank_resource"));
            }
            Close();
        }

        protected override void OnOpen()
        {
            if (GlobalCommands.EnableCinematicMode.CanExecute(true))
            {
                GlobalCommands.EnableCinematicMode.Execute(true);
            }

            base.OnOpen();
        }

        protected override void OnClose()
        {
            if (GlobalCommands.EnableCinematicMode.CanExecute(false))
            {
                GlobalCommands.EnableCinematicMode.Execute(false);
            }
            m_iconAsset = null;
            base.OnClose();
        }
    }
}
