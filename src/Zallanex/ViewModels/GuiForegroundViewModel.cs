/*
 * Shows floating resource indicators on the foreground GUI and registers itself as the
 * IFloatersService and IResourceOrigin in the injection container. Callers pass either a world
 * point, handled through WorldCamera, or a GUI point, handled through GuiCamera. Each point is
 * converted to viewport coordinates, scaled by this object's rect size, and a ResourceSpent prefab
 * is spawned there. Rewards fly out from under this transform, spent resources move away by a
 * random offset, and both publish a ResourceSpentEvent.
 */
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.Events;
using Zallanex.Extensions;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.ViewModels.World;
using Ninject;
using Ninject.Syntax;
using UnityEngine;

namespace Zallanex.ViewModels
{
	public class GuiForegroundViewModel: ViewModelBase, IResourceOrigin, IFloatersService
	{
	    private RectTransform rectTransform_;

	    public void SpendResource(string statCode, int amount)
	    {
	        var stat = GameLogic.GetStatistic(statCode);
	        // The statistic is changed before the indicator appears; the indicator gets the
	        // negated amount.
	        stat.Value -= amount;
	        // ScreenRect.size / 2 is a Vector2, so the origin passed on has z set to 0.
	        CreateResourceSpent(ScreenRect.size / 2, stat.Statistic, -amount);
	    }

        public void DropLoot(string statCode, int amount)
        {
            var stat = GameLogic.GetStatistic(statCode);
        
            stat.Value += amount;

            CreateRewardDrop(ScreenRect.size / 2, stat.Statistic, amount);
        }

	    [Inject]
	    private IGameLogic GameLogic { get; set; }

        private Camera WorldCamera
        {
            get { return Playfield.GameCamera.camera; }
        }

	    private Camera GuiCamera { get; set; }
		[Inject]
		private Playfield Playfield { get; set; }

	    public Rect ScreenRect
	    {
	        get { return rectTransform_.rect; }
	    }

        protected override void OnPostAwake()
		{
			// Rebinding as a singleton constant makes every later resolve of these interfaces
			// return this instance.
			Container.Rebind<IFloatersService>().ToConstant(this).InSingletonScope();
			Container.Rebind<IResourceOrigin>().ToConstant(this).InSingletonScope();
	        rectTransform_ = GetComponent<RectTransform>();
	        // GuiCamera is looked up by name here, so the GUI conversions below need OnPostAwake
	        // to have run first.
	        GuiCamera = GameObject.Find("uGUI Camera").camera;
		}

	    public void CreateRewardDropFromWorldCoords(Vector3 origin, Stats stat, int amount)
	    {
	        var center = WorldCamera.WorldToViewportPoint(origin);
	        // Viewport x and y run from 0 to 1, so scaling by the rect size gives a position in
	        // rect units. For example, (0.5, 0.25) in a 2048x1536 rect becomes (1024, 384); z is
	        // scaled by 1 and later set to 0.
	        var screenSize = new Vector3(ScreenRect.width, ScreenRect.height, 1.0f);

            var position = Vector3.Scale(center, screenSize);
            CreateRewardDrop_(position, stat, amount);
        }

        public void CreateResourceSpentFromWorldCoords(Vector3 origin, Stats stat, int amount)
        {
            var center = WorldCamera.WorldToViewportPoint(origin);
            var screenSize = new Vector3(ScreenRect.width, ScreenRect.height, 1.0f);

            var position = Vector3.Scale(center, screenSize);
            CreateResourceSpent_(position, stat, amount);
        }

	    public void CreateRewardDrop(Vector3 origin, Stats stat, int amount)
		{
            var center = GuiCamera.WorldToViewportPoint(origin);
            var screenSize = new Vector3(ScreenRect.width, ScreenRect.height, 1.0f);

            var position = Vector3.Scale(center, screenSize);
            CreateRewardDrop_(position, stat, amount);
		}

        public void CreateResourceSpent(Vector3 origin, Stats stat, int amount)
        {
            var center = GuiCamera.WorldToViewportPoint(origin);
            var screenSize = new Vector3(ScreenRect.width, ScreenRect.height, 1.0f);

            var position = Vector3.Scale(center, screenSize);
            CreateResourceSpent_(position, stat, amount);
        }

	    public void CreateItemDrop(Vector3 origin, Items item)
	    {
	        throw new System.NotSupportedException();
	    }

	    private void CreateRewardDrop_(Vector3 origin, Stats stat, int amount)
	    {
	        origin = new Vector3(origin.x, origin.y, 0);
            // Reward indicators are parented under this transform and start flying immediately
            // after Initialize.
            var res = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassResourceSpent, ResourceSpentViewModel>(transform);
            res.Initialize(stat, amount, origin);
            res.FlyBabyFly();
            
            EventAggregator.GetEvent<ResourceSpentEvent>().Publish(new ResourceSpentEventArgs
            {
                Stat = stat, 
                Amount = amount
            });

	    }

        private void CreateResourceSpent_(Vector3 origin, Stats stat, int amount)
        {
            origin = new Vector3(origin.x, origin.y, 0);
            // A null parent creates this indicator without placing it under this transform.
            var res = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassResourceSpent, ResourceSpentViewModel>(null);
            // Random.Range with int arguments excludes the maximum, so the distance falls between
            // 300 and 399.
            var dist = UnityEngine.Random.Range(300, 400);
            var direction = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
            var scale = UnityEngine.Random.Range(0.75f, 1.25f);
            // The direction is a random point in a square, normalized, so delta has length dist in
            // that direction.
            var delta = direction.normalized * dist;


            res.InitializeAndDisappear(stat, amount, origin, delta, scale);
            
            // The event carries the amount as given, so SpendResource publishes a negative amount.
            EventAggregator.GetEvent<ResourceSpentEvent>().Publish(new ResourceSpentEventArgs
            {
                Stat = stat, 
                Amount = amount
            });
        }
	}
}
