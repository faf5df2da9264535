/*
 * Dialog shown and hidden by a ToggleSaveDialogEvent or its close button, with two actions:
 * resetting progress to a new game, and switching the followup service on or off. Reset asks the
 * persistence service for a new game and a flush, publishes NewGameEvent, then calls the game
 * settings' onInitialize hook. The followup button's label colour follows
 * FollowupService.IsEnabled and is refreshed on every open and after every toggle. SavePath builds
 * a folder under Unity's persistent data path on first read and caches it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;

namespace SaveLoad
{
    public class SaveLoadDialog : GuiWidgetViewModel
    {
        public Button m_closeBtn;
        public RectTransform m_saveItemsList;
        public Button m_resetBtn;
        public Button m_smhBtn;

        private bool m_bOnPressSave;
        public static readonly string s_savesFolder = "saves";
        public string m_savePath;

        [Inject]
        private MhlAmfTestDataContext context { get; set; }

        [Inject]
        private IGameLogic GameLogic { get; set; }

    	[Inject]
    	private IPersistenceService PersistentData { get; set; }
    
        [Inject]
        private IFollowupService FollowupService { get; set; }

    	protected override void OnPostAwake()
		{
			// The handler flips visibility, so successive publishes alternate between opening and
			// closing.
			EventAggregator.GetEvent<ToggleSaveDialogEvent>().Subscribe(
				() =>
				{
					if (IsOpen)
						Close();
					else
						Open();
				});


    		m_resetBtn.onClick.AddListener(
            OnResetBtnPress);
            m_smhBtn.onClick.AddListener(
                OnSmhBtnPress);
            m_closeBtn.onClick.AddListener(
                () =>
                {
                    Close();
                }
            );
    	}

        protected override void OnOpen()
        {
            base.OnOpen();
            UdpateSmhButton();
        }

        public string SavePath
        {
            get
            {
                // The path is computed only while the field is null or empty, so a value already
                // set in m_savePath is kept; e.g. a persistent data path of /data gives
                // /data/saves.
                if (string.IsNullOrEmpty(m_savePath))
                    m_savePath = Path.Combine(Application.persistentDataPath, s_savesFolder);
                return m_savePath;
            }
        }

        public void OnToggleVisible()
        {
			if (IsOpen)
				Close();
			else
				Open();
        }

        void OnResetBtnPress()
        {
			// NewGame and Flush both finish before NewGameEvent is published, so the event's
			// handlers run after the persistence service has been reset and flushed.
			PersistentData.NewGame();
			PersistentData.Flush();

			Log.Info("Startin new game");

			EventAggregator.GetEvent<NewGameEvent>().Publish();

			Log.Info("New game started");

			// The settings hook is called last, after NewGameEvent has been published.
			context.gameSettings.onInitialize.InvokeIfSet();
        }

        void UdpateSmhButton()
        {
            var txt = m_smhBtn.GetComponentInChildren<Text>();
            // If the button has no Text child, nothing changes; green means enabled and red means
            // disabled.
            if (txt != null)
                txt.color = FollowupService.IsEnabled ? Color.green : Color.red;
        }

        void OnSmhBtnPress()
        {
            bool useFollowup = true;
            // XOR with true negates the flag, so each press toggles followup, and the label colour
            // is then redrawn to match.
            FollowupService.IsEnabled ^= useFollowup;
            UdpateSmhButton();
        }
    }
}
