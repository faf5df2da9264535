/*
 * Tracks which cloth a player wears in each cloth-type slot, keyed by cloth type id, and mirrors
 * the worn cloth ids in the owner's saved EquipedItems. Construction first fills the slots from
 * the actor's default cloth set and adds their items to the owner's inventory. It then lets saved
 * equipped ids override those defaults, so the owner's Actor and inventory must already exist.
 * Dressing replaces the slot's previous cloth, removes that cloth's buff and saved id, and
 * announces the swap through DressClothesEvent.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using UnityEngine;
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.Persistence;

namespace Zallanex.Models
{
    public class PlayerEquipmentSlot
    {
        public ClothTypes m_type;
        public Clothes m_cloth;

        public PlayerEquipmentSlot( ClothTypes type, Clothes cloth)
        {
            m_type = type;
            m_cloth = cloth;
        }

        /// <summary>
        /// Reduces the slot to its two ids so it can be stored as a serializable record.
        /// </summary>
        public SaveProxy ToSaveProxy()
        {
            return new SaveProxy()
            {
                m_iClothId = m_cloth.id,
                m_iTypeId = m_type.id,
            };
        }

        [System.Serializable]
        public class SaveProxy
        {
            public int m_iTypeId;
            public int m_iClothId;
        }
    }

    public class PlayerEquipment
    {
        public readonly Dictionary<int, PlayerEquipmentSlot> m_arSlots = new Dictionary<int, PlayerEquipmentSlot>();

        private PlayerCharacter m_owner = null;
        private IGameLogic gameLogic_;
        private MhlAmfTestDataContext context_ = null;
        private IPersistenceService persistence_;

        public PlayerEquipment( PlayerCharacter owner )
        {
            context_ = NiftyInsert.Get<MhlAmfTestDataContext>();
            persistence_ = NiftyInsert.Get<IPersistenceService>();
            m_owner = owner;
            gameLogic_ = NiftyInsert.Get<IGameLogic>();
            CreateDefaultSlots();
        }

        /// <summary>
        /// Adds the cloth to equipment_.
        /// </summary>
        /// <returns>The cloth to equipment_ old cloth id or 0</returns>
        /// <param name="cloth">Cloth.</param>
        private int AddClothToEquipment_( Clothes cloth )
        {
            int oldClothId = 0;

            PlayerEquipmentSlot slot;
            // Example: if type 3 holds cloth 12 and cloth 15 of type 3 is added, cloth 12's buff
            // and saved id are removed and the slot then holds 15. The method returns 12; an empty
            // slot gives 0.
            m_arSlots.TryGetValue(cloth.ClothType.id, out slot);
            if (slot != null)
            {
                if(slot.m_cloth!=null)
                    oldClothId = slot.m_cloth.id;
                Remove(slot.m_type.id);
            }

            m_arSlots[cloth.ClothType.id] = new PlayerEquipmentSlot(cloth.ClothType, cloth);
            gameLogic_.AddBuff(cloth.Item.buffId);
            return oldClothId;
        }
        
        public int Dress(InventoryItem item, Clothes cloth )
        {
          
            PlayerData playerData = this.persistence_.Data.GetPlayerData( this.m_owner.Actor.id );
            playerData.EquipedItems.Add( cloth.id );

            var oldClothId = AddClothToEquipment_( cloth );

            IEventAggregator eventAggregator = Zallanex.Infrastructure.NiftyInsert.Get<IEventAggregator>();
            // The event carries the new cloth id followed by the replaced one, or 0 when the slot
            // was empty.
            eventAggregator.GetEvent<DressClothesEvent>().Publish( new DressClothesEventArgs(cloth.id, oldClothId) );

            return oldClothId;
        }

        public void Remove( int clothTypeId )
        {
            PlayerEquipmentSlot slot;
            this.m_arSlots.TryGetValue( clothTypeId, out slot );
            // Only clears the buff and the saved id. The slot stays in m_arSlots, so callers that
            // empty the slot remove it themselves, as PlayerCharacter's undress handler does.
            if ( slot != null && slot.m_cloth!=null && slot.m_cloth.Item!=null)
            {
                gameLogic_.RemoveBuff(slot.m_cloth.Item.buffId);
                var playerData = this.persistence_.Data.GetPlayerData( this.m_owner.Actor.id );
                playerData.EquipedItems.Remove( slot.m_cloth.id );
                persistence_.Dirty();
            }
        }

        /// <summary>
        /// Return clothes as ClotheSet.
        /// </summary>
        public ClothSets ToClothSet()
        {
            ClothSets result = new ClothSets();

            // Builds a new set on each call from every slot's cloth.
            foreach ( var slot in this.m_arSlots )
            {
                result.Dress( slot.Value.m_cloth );
            }

            return result;
        }

        private void CreateDefaultSlots()
        {
            PlayerData playerData = this.persistence_.Data.GetPlayerData( this.m_owner.Actor.id );

            var cloth = m_owner.Actor.ClothSet.ToClothList();
            foreach ( var c in cloth )
            {
                if ( c != null )
                {
                    m_arSlots[c.ClothType.id] = new PlayerEquipmentSlot( c.ClothType, c );
                    // The item goes into the saved inventory before the owner's inventory.
                    // PlayerInventory.Add then finds the saved entry and doesn't add it again, but
                    // it still marks the item bought and may apply its buff.
                    if ( c.item != 0  && !playerData.ItemsInInventory.ContainsKey(c.Item.id))
                    {
                        if (!persistence_.Data.BoughtItemsIds.Contains(c.Item.id))
                            persistence_.Data.BoughtItemsIds.Add(c.Item.id);
                        playerData.ItemsInInventory.Add( c.Item.id, new ItemData( c.Item.id ) );
                        m_owner.GetInventory().Add( c.Item );
                    }
                }
            }

            // restore saved data (override defaults)
            foreach ( int clothId in playerData.EquipedItems )
            {
                try
                {
                    // Saved ids override the defaults per cloth type, and a later id of the same
                    // type wins. An id that the clothes lookup can't resolve is logged and
                    // skipped.
                    var cl = context_.clothes[clothId];
                    this.m_arSlots[cl.ClothType.id] = new PlayerEquipmentSlot( cl.ClothType, cl );
                    Log.Warning("Equipped item from save");
                }
                catch ( System.Exception e )
                {
                    Log.Error( "Unable to restore saved data \n" + e.FullMessage() );
                }
            }
        }
    }
}
