/*
 * Shop-item button on the brief match screen. Assigning Item loads its icon through ShopIconTool
 * and keeps the asset handle it returns. Clicking publishes a match booster event that carries the
 * item's buff.
 */
using UnityEngine;
using TalriTec.Infrastructure;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Managers;
using Ninject;
using UnityEngine.UI;

namespace Zallanex.ViewModels.MatchMg.BriefMatch
{
    public class UpgradeMatchViewModel : ViewModelBase
    {
        [Inject]
        AssetManager AssetManager { get; set; }

        public Button button;
        public Image icon;

        private IAssetHandle<AssetBundle> assetHandle;
        private Items item;
        public Items Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                UpdateIcon_();
            }
        }

        protected override void OnAwake()
        {
            // The click listener is registered once, on awake.
            button.onClick.AddListener(HandleOnClick);
        }

        void HandleOnClick ()
        {
            // Nothing is published when there is no item or the item has no buff.
            if (Item != null && Item.Buff != null)
            {
                EventAggregator.GetEvent<MatchBoosterEvent>().Publish(new MatchBoosterEventArgs {AddedBuff = Item.Buff});
            }
        }

        void UpdateIcon_()
        {
            ShopIconTool.TryLoadImage(Item, icon, out assetHandle);
        }
    }
}
