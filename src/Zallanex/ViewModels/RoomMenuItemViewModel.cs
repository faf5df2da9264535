/*
 * Menu entry for one room. Initialize stores the room, starts a lazy load of its preview into the
 * icon, sets the title and description, and hooks the button; a click runs the global ShowRoom
 * command with the room's id if that command can run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using TalriTec.Mvvm;

using TalriTec.Infrastructure;
using TalriTec.Managers;
using Ninject;

using Zallanex;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(Button))]
    public class RoomMenuItemViewModel : ViewModelBase
    {
        public Image icon;
        public Text title;
        public Text description;

        /// <summary>
        /// Holds the handle returned by LazyUpdateFromAsset for the preview texture.
        /// </summary>
        protected IAssetHandle<Texture2D> iconHandle_;
		public Zallanex.DataLayer.GeneratedAmf.Rooms Room;

        public Button Button
        {
            get { return GetComponent<Button>(); }
        }

        public void Initialize(Zallanex.DataLayer.GeneratedAmf.Rooms room)
        {
			Room = room;

			// An empty preview is only logged, and loading is still attempted.
			if(string.IsNullOrEmpty(room.preview) == true)
				Log.Error("Room [{0}] - {1} preview is empty", room.id, room.title);

            iconHandle_ = icon.LazyUpdateFromAsset(room.preview);

            title.text = room.title;
            description.text = room.description;

            // Every Initialize call adds another listener, so initialising one entry twice runs
            // the handler twice per click.
            Button.onClick.AddListener(ButtonHandler);
        }

        private void ButtonHandler()
        {
            if(GlobalCommands.ShowRoom.CanExecute(Room.id))
                GlobalCommands.ShowRoom.Execute(Room.id);
        }
    }
}
