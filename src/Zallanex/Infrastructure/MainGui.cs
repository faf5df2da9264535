using Zallanex.ViewModels;
using TalriTec.Mvvm;
using TalriTec.Interactive;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;
using Zallanex.ViewModels.World;
using Ninject;
using Zallanex.Managers;
using TalriTec.FancyTools;


namespace Zallanex.Infrastructure
{
	/// <summary>
	/// Scene component serving as IInteractivityService. Hero has [Inject], so it stays null until
	/// the kernel injects this instance.
	/// </summary>
	public class MainGui : ViewModelBase
    , IInteractivityService
    {
		#region View properties

		public Canvas foregroundCanvas;

		#endregion

		public tk2dCamera gameCamera;

		public Font mainFont;

        private int foregroundCullingMask_;
        private CameraClearFlags foregroundClearFlags_;

		/// <summary>
		/// Never assigned in this class; it stays null until something holding the concrete MainGui
		/// sets it.
		/// </summary>
		public IPlayfieldState PlayfieldState
		{
			get;
			set;
		}

        private IFollowupService followup_;

		/// <summary>
		/// Gets or sets the hero.
		/// </summary>
		/// <value>The hero.</value>
		[Inject]
		public IHeroView Hero
		{
			get;
			set;
		}

		/// <summary>
		/// Render the level scene behind the GUI
		/// </summary>
		public bool RenderBackground
		{
			get;
			set;
		}

		public void ShowLoadScreen()
		{

		}

		/// <summary>
		/// Render the stuff drawn in Foreground canvas
		/// </summary>
		public bool RenderForeground
		{
			get
			{
				return true;
			}

			set
			{
			}
		}

		public bool Locked
		{
			get
			{
				return false;
			}

			set
			{
			}
		}

		public bool BackgroundLocked
		{
			get;
			set;
		}

		public bool ForegroundLocked
		{
			get;
			set;
		}

		/// <summary>
		/// Preferably use in the inheritors to initialize things.
		/// </summary>
		protected override void OnAwake()
		{
			Debug.Log("MainGui OnAwake");
		}

		public Vector2 Resolution
		{
			get
			{
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Preferably use in the inheritors to customize the components.
		/// </summary>
		protected override void OnStart()
		{
		}
	}
}
