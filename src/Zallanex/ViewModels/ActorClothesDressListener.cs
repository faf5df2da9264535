/*
 * Handles each dress event only on the object whose actor loader holds the current player
 * character's actor, matched by id. The event's cloth id is looked up first and dressed; only when
 * it is not a known cloth is the removed cloth id looked up and undressed.
 */
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels
{
	// Dresses the actor of its object in the clothes the player character puts on, and undresses the ones taken off.
	public class ActorClothesDressListener : TalriTec.Mvvm.ViewModelBase
	{
		[Inject]
		private MhlAmfTestDataContext DataContext { get; set; }

		[Inject]
		private IGameLogic GameLogic { get; set; }

		protected override void OnPostAwake()
		{
			AddSubscription(EventAggregator.GetEvent<DressClothesEvent>().Subscribe(OnDressClothes_));
		}

		private void OnDressClothes_(DressClothesEventArgs args)
		{
			var loader = GetComponent<IsometricActorLoader>();
			var playerCharacter = GameLogic.CurrentPlayerCharacter;
			if (loader == null || loader.Actor == null || playerCharacter == null || playerCharacter.Actor.id != loader.Actor.id)
			{
				return;
			}

			Clothes cloth;
			if (DataContext.clothes.TryGetValue(args.ClothId, out cloth))
			{
				loader.Dress(cloth);
			}
			else if (DataContext.clothes.TryGetValue(args.RemovedClothId, out cloth))
			{
				loader.Undress(cloth);
			}
		}
	}
}
