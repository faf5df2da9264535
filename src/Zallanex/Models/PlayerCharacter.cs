using UnityEngine;

using System;
using System.Collections.Generic;

using TalriTec.Collections.Persistence;
using TalriTec.Infrastructure;
using TalriTec.JsTree;
using TalriTec.EventModel;

using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;

using Interlace.Amf;
using Ninject;

namespace Zallanex.Models
{
	/// <summary>
	/// Represent main player character
	/// </summary>
	public class PlayerCharacter
	{
		/// <summary>
        /// Dont use this context for data manipulation. For "gamelogic" purposes only.
        /// (Data to add save/desriptions in config e.t.c)
		/// </summary>
		private MhlAmfTestDataContext context_ = null;

		/// <summary>
		/// The event aggregator_.
		/// </summary>
		private IEventAggregator eventAggregator_ = null;

		public PlayerInventory m_inventory;
		public PlayerEquipment m_equipment;

		private Dictionary<string, GameStatistic> stats_ = new Dictionary<string, GameStatistic>();

		private IGameLogic gameLogic_;
		private IPersistenceService persistenceService_;


		private Actors actor_;

		#region Public methods

		/// <summary>
		/// Initializes a new instance of the <see cref="Mhl.Models.PlayerCharacter"/>
        /// class.
		/// </summary>
		/// <param name="eventAggregator">The <see cref="EventAggregator"/></param>
		/// <param name="context">The <see cref="MhlAmfTestDataContext"/></param>
		[Inject]
		public PlayerCharacter( IEventAggregator eventAggregator,
           MhlAmfTestDataContext context,
           IGameLogic gameLogic,
           IPersistenceService persistenceService
		)
		{
            persistenceService_ = persistenceService;
            gameLogic_ = gameLogic;
			context_ = context;
			eventAggregator_ = eventAggregator;

			// Every instance subscribes to these events, so each handler checks that the current
			// character is this one before acting.
			eventAggregator_.GetEvent<OnBuyItemEvent>().Subscribe( this.OnBuyItem );
			eventAggregator_.GetEvent<PutOnClothEvent>().Subscribe( this.OnDressClothing );
			eventAggregator_.GetEvent<TakeOfClothEvent>().Subscribe( this.OnUndressClothing );
		}

		/// <summary>
		/// Determines if player character has item with identifier.
		/// </summary>
		/// <returns><c>true</c> if player character has item; otherwise, <c>false</c>.</returns>
		/// <param name="itemId">Item identifier.</param>
		public bool HasItem( int itemId )
		{
			return ( m_inventory.FindById( itemId ) != null );
		}

		public PlayerInventory GetInventory()
		{
			return m_inventory;
		}

		public PlayerEquipment GetEquipment()
		{
			return m_equipment;
		}

		public CharacterEnergyRecoverer EnergyRecoverer { get; private set; }

		/// <summary>
		/// Create player character from model.
		/// </summary>
		public Actors Actor
		{
			get
			{
				return actor_;
			}
			set
			{
				// Assigning the same actor again keeps the inventory, equipment and stats. Only a
				// different actor rebuilds them.
				if ( actor_ == value )
				{
					return;
				}

				actor_ = value;

				// Runs first, so the recoverer is built after inventory, equipment and stats exist
				// for the new actor.
				Update_();

                // A new recoverer is created on every actor change, and the previous one is
                // dropped.
                EnergyRecoverer = new CharacterEnergyRecoverer(persistenceService_, eventAggregator_, this);

			}
		}

		/// <summary>
		/// Check does character have statistic.
		/// </summary>
		/// <returns><c>true</c>, if statistic exists, <c>false</c> otherwise.</returns>
		/// <param name="code">Stat code.</param>
		public bool HasStatistic( string code )
		{
			return stats_.ContainsKey( code );
		}

		/// <summary>
		/// Return statistic by code.
		/// </summary>
		/// <returns>The statistic.</returns>
		/// <param name="code">Stat code.</param>
		public GameStatistic GetStatistic( string code )
		{
			// An unknown code gets a fresh default that is not stored in stats_, so changes to it
			// are lost.
			if ( this.HasStatistic( code ) )
			{
				return this.stats_[code];
			}

			Log.Warning( "No statistics with code [{0}] exists, creating default value", code );
			return new GameStatistic();
		}

		/// <summary>
		/// Get stat value by code.
		/// </summary>
		/// <returns>The statistic value.</returns>
		/// <param name="code">Stat code.</param>
		public int GetStatisticValue( string code )
		{
			return this.GetStatistic( code ).Value;
		}

		/// <summary>
		/// Set stat value by code.
		/// </summary>
		/// <param name="code">Stat code.</param>
		/// <param name="value">New stat value.</param>
		public void SetStatisticValue( string code, int value )
		{
			// Unlike GetStatistic, an unknown code throws here instead of falling back to a
			// default.
			if ( stats_.ContainsKey( code ) )
			{
				var stt = stats_[code];
				stt.Value = value;
		}
		else
		{
				throw new System.IndexOutOfRangeException( string.Format( "code - {0}", code ) );
			}
		}

		#endregion

		#region Private methods

		private void OnBuyItem( OnBuyItemEventArgs obj )
		{
			var playerCharacter = gameLogic_.CurrentPlayerCharacter;
			// Events for a character other than the current one are ignored.
			if (playerCharacter.Actor.id != Actor.id)
			{
				return;
			}

			if (obj.m_item != null)
			{
                obj.m_item.onBuyImpact.InvokeIfSet();
			}

			AddToInventoryAndDress_( obj.m_item );
		}

		private void AddToInventoryAndDress_( Items addedItem, bool dress = true)
		{
			// On a duplicate item, Add returns null, and each cloth is still dressed with that
			// null inventory item.
			var invItem = m_inventory.Add( addedItem );

			if ( dress )
			{
				foreach ( var c in addedItem.ClothesItem )
				{
					m_equipment.Dress( invItem, c );
				}
			}
		}

		private void OnDressClothing( PutOnClothEventArgs e )
		{
			var playerCharacter = gameLogic_.CurrentPlayerCharacter;
			if (playerCharacter.Actor.id != Actor.id)
			{
				return;
			}

			Clothes clothItem = context_.clothes[e.ClothId];

			InventoryItem item = m_inventory.FindById( clothItem.Item.id );
			if ( item == null )
			{
				Debug.LogError( "Cant find Cloth in player.inventory" );
				return;
			}

			m_equipment.Dress( item, clothItem );
		}

		private void OnUndressClothing( PutOnClothEventArgs e )
		{
			Clothes clothItem = context_.clothes[e.ClothId];
			PlayerEquipmentSlot slot;
			// Ignored for another character, for a cloth type with no slot, or when the slot holds
			// a different cloth.
			if ( gameLogic_.CurrentPlayerCharacter.Actor.id != Actor.id
				|| !m_equipment.m_arSlots.TryGetValue( clothItem.ClothType.id, out slot ) || slot.m_cloth != clothItem )
			{
				return;
			}

			// Must run before the slot is deleted, because Remove reads the slot to drop the buff
			// and the saved equip entry.
			m_equipment.Remove( clothItem.ClothType.id );
			m_equipment.m_arSlots.Remove( clothItem.ClothType.id );
			// Arguments are (new cloth id, old cloth id), the same order Dress uses; 0 means
			// nothing is worn now.
			eventAggregator_.GetEvent<DressClothesEvent>().Publish( new DressClothesEventArgs( 0, clothItem.id ) );
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update_()
		{
			// The inventory must exist before the equipment, because default slots add items
			// through GetInventory().
			m_inventory = new PlayerInventory( this, context_ );
			m_equipment = new PlayerEquipment( this );

			var stats = context_.stats.Values;
			foreach ( var stt in stats )
			{
				// Only stats flagged personalNew are kept per character. Other codes fall back to
				// defaults in GetStatistic.
				if ( !stt.personalNew )
				{
					continue;
				}

				stats_[stt.code] = new GameStatistic( stt, this.Actor.id );
			}

			// Published before the Actor setter replaces EnergyRecoverer, so handlers still see
			// the previous recoverer (null on the first set).
			this.eventAggregator_.GetEvent<PlayerReadyEvent>().Publish();
		}

		#endregion
	}
}
