/*
 * Shop item view for the inventory. It marks an item as worn when a clothes preview contains one
 * of its clothes, and its button dresses the player in an owned item instead of buying it.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.ViewModels.World;
using Zallanex.Models;
using Zallanex.Services;

namespace Zallanex.ViewModels
{
    public class InventoryItemViewModel : BasicShopItemViewModel
    {
        private PlayerCharacter m_player;
        public event System.EventHandler m_eventDress;         
        /*-----------------------------------------------*/
        protected override void OnAwake()
        {
            base.OnAwake();
            m_player = NiftyInsert.Get<Zallanex.Infrastructure.IGameLogic>().CurrentPlayerCharacter;         
        }
        /*-----------------------------------------------*/
        public Items OnChangePreview(Clothes[] arClothes)
        {
            var bChanged = false;
            foreach (var cloth in arClothes){
                // Matches by id; null entries in arClothes never match, and the first match ends
                // both loops.
                foreach (var cl in m_shopItem.ClothesItem){
                    if(cloth != null && cloth.id == cl.id) {
                        bChanged = true;
                        break;
                    }                                       
                }
                if(bChanged) break;
            };

            // The bought marker and the buy button are always set to opposite states.
            m_bought.SetActive(bChanged);
            m_buyButton.gameObject.SetActive(!bChanged);

            // For example, a preview containing a cloth with the same id as one of this item's
            // clothes returns this item; otherwise it returns null.
            return bChanged ? m_shopItem : null;
        }
        /*-----------------------------------------------*/
        protected override void OnPressBuy()
        {
            // Only owned items react; for an unbought item, pressing the button does nothing here.
            if(m_shopItem.IsBought) { 
                if(m_eventDress != null) m_eventDress(this, null);
                var gameLogic = NiftyInsert.Get<Zallanex.Infrastructure.IGameLogic>() as GameLogic;
                var itemInventory = gameLogic.CurrentPlayerCharacter.m_inventory.FindById(m_shopItem.id);

                foreach (var cloth in m_shopItem.ClothesItem)
                {
                    // Each of the item's clothes is dressed using the inventory entry with the
                    // same id as the shop item.
                    gameLogic.CurrentPlayerCharacter.m_equipment.Dress(itemInventory, cloth);
                }

                m_buyButton.gameObject.SetActive(false);
                m_bought.SetActive(true);
            }
        }
    }
}
