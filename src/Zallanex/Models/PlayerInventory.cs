/*
 * Keeps a player's owned items in memory, keyed by item id, and mirrors them in the owner's saved
 * ItemsInInventory. The constructor reads the owner's player data, so the owner's Actor must be
 * set, and then reloads the saved items. Adding and removing through the inventory also fire the
 * item's get or lost impact and apply or remove its buff; loading does neither. InventoryItem
 * decides for each item whether the inventory shows it.
 */
using TalriTec.EventModel;
using TalriTec.JsTree;

using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;

using System;
using System.Collections.Generic;
using System.Linq;


namespace Zallanex.Models
{
    public class InventoryItem
    {
        public int m_iIndex;
        public Items Item;

        //! default cloth
        public Clothes DefaultCloth;

        /// <summary>
        /// Is the Item visible in the Inventory?
        /// </summary>
        /// <value>true if Visible</value>
        public bool Visible
        {
            get
            {
                if ( Item == null )
                {
                    return false;   // None
                }

                if ( MhlUtils.ShowRuntimeDebuggingTools )
                {
                    return true;    // Test user sees all
                }

                return ( !Item.invisible );
            }
        }
    }

	public class PlayerInventory : Inventory
	{
		private Dictionary<int, InventoryItem> items_ = new Dictionary<int, InventoryItem> ();
		private PlayerCharacter owner_;
		/// <summary>
		/// Running display index that starts at 1 and rises after each item accepted by Add or
		/// LoadData.
		/// </summary>
		private int oldIndex_ = 1;
		private MhlAmfTestDataContext context_;
	    private IPersistenceService persistence_;
	    private PlayerData playerData_;
	    private SubscriptionToken loadSub_;
	    private IGameLogic gameLogic_;

		public PlayerInventory(PlayerCharacter owner, MhlAmfTestDataContext context)
		{
			this.owner_ = owner;
			this.context_ = context;
		    this.persistence_ = NiftyInsert.Get<IPersistenceService>();
		    this.gameLogic_ = NiftyInsert.Get<IGameLogic>();
            playerData_ = persistence_.Data.GetPlayerData(owner_.Actor.id);
	        LoadData();
	    }

        public List<InventoryItem> Items
        {
            get
            {
                return ToList();
            }
        }

        void ApplyBuffIfCan_(Items item)
        {
            if (item.Buff != null)
            {
                gameLogic_.AddBuff(item.buffId);
            }
        }
        
        void RemoveBuffIfCan_(Items item)
        {
            if (item.Buff != null)
            {
                gameLogic_.RemoveBuff(item.buffId);
            }
        }

        public InventoryItem Add( Items item )
        {
            // This is set before the duplicate check, so an item that is already owned is still
            // marked bought while null is returned.
            item.IsBought = true;
            var res = new InventoryItem () {
                m_iIndex = oldIndex_,
                Item     = item
            };
            
            if ( items_.ContainsKey(item.id) )
            {
                Log.Info( "Can't add item already exist and stacking is not implemented" );
                return null;
            }

            items_.Add(item.id, res);
            // Example: after two saved items load, the counter is 3, so the next added item gets
            // index 3.
            oldIndex_++;

            // The saved entry may already exist, as when PlayerEquipment adds a default cloth's
            // item; it is then left as it is.
            if ( !playerData_.ItemsInInventory.ContainsKey(item.id) )
            {
                playerData_.ItemsInInventory.Add(item.id, new ItemData(item.id));
            }
            persistence_.Dirty();
            item.onGetImpact.InvokeIfSet();
            ApplyBuffIfCan_(item);

            return res;
        }

        public bool RemoveById( int itemId )
        {
            try
            {
                // Memory and saved data are removed separately. Data is marked dirty only if a
                // saved entry existed, and the impact and buff run only if the item was held in
                // memory.
                bool success = items_.Remove(itemId);
                if ( playerData_.ItemsInInventory.Remove(itemId) )
                {
                    persistence_.Dirty();
                }

                if ( success )
                {
                    var item = context_.items[itemId];
                    item.onLostImpact.InvokeIfSet();
                    RemoveBuffIfCan_(item);
                }

                return success;
            }
            catch ( System.Exception e )
            {
                // Any exception, such as an id that the items lookup can't resolve, is logged and
                // reported as false.
                Log.Error( "unable to remove item {0} from inventory:\n{1}", itemId, e.FullMessage() );
                return false;
            }
        }

        public InventoryItem FindById( int id )
        {
            InventoryItem res = null;
            items_.TryGetValue( id, out res );
            return res;
        }

        public List<InventoryItem> ToList()
        {
            return items_.Values.ToList();
        }

        public PlayerCharacter GetOwner()
        {
            return owner_;
        }

        private void LoadData()
        {
            foreach ( var itemData in playerData_.ItemsInInventory.Values )
            {
                try
                {
                    // Saved entries whose id the items lookup can't resolve are logged and
                    // skipped.
                    var item = context_.items[itemData.ItemId];
                    var res = new InventoryItem()
                    {
                        m_iIndex = oldIndex_,
                        Item = item
                    };
                    // A duplicate id is logged here and then makes items_.Add throw, so the catch
                    // below logs it as well and skips the entry.
                    if (items_.ContainsKey(item.id))
                    {
                        Log.Info("Can't add item already exist and stacking is not implemented");
                    }
                    items_.Add(item.id, res);
                    oldIndex_++;
                }
                catch ( System.Exception e )
                {
                    Log.Error( "Unable to load item [{0}]:\n{1}", itemData.ItemId, e.FullMessage() );
                }
            }
        }
	}
}
