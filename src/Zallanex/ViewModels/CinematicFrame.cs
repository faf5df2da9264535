/*
 * Shows or hides a content object in response to the global EnableCinematicMode command. The
 * toggle is registered on awake and unregistered on destruction so the composite command keeps no
 * reference to a destroyed view.
 */
using TalriTec.Infrastructure;
using TalriTec.Interactive;
using TalriTec.Mvvm;

using Ninject;

using UnityEngine;

namespace Zallanex.ViewModels {
    public class CinematicFrameViewModel : ViewModelBase {
        public GameObject content;

        private bool visibile = false;

        public bool Visibile {
            get {
                return visibile;
            }
            set {
                content.SetActive(value);
                visibile = value;
            }
        }

        public ICommand ToggleCommand { get; set; }

        protected override void OnAwake() {
            var ani = GetComponent<Animator>();
            if (ani != null) {
                ani.enabled = false;
            }

            // The command's bool argument goes through the Visibile setter, which activates or
            // deactivates the content.
            ToggleCommand = new DelegateCommand<bool>((b) => { Visibile = b; });
            GlobalCommands.EnableCinematicMode.RegisterCommand(ToggleCommand);
        }

        protected override void OnDestruction() {
            GlobalCommands.EnableCinematicMode.UnregisterCommand(ToggleCommand);
        }
    }
}
