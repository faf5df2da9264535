/*
 * Implements IHeroView with logging only. Showing and hiding a character just log warnings, and
 * the Dress property stores the value and logs it.
 */
using TalriTec.Mvvm;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels {
    /// <summary>
    /// Temporary testing character viewmodel
    /// </summary>
    public class CharacterDummyViewModel : IHeroView {
        private HeroDress dress_;
        public void ShowCharacter(int heroId) {
            System.Log.Warning("Trying to show character {0} - not implemented");
        }

        public void HideCharacter() {
            System.Log.Warning("Trying to hide character - not implemented");
        }

        public HeroDress Dress {
            get {
                return dress_;
            }

            set {
                dress_ = value;
                // The value is stored before logging, so the message shows the new dress.
                System.Log.Info("Set hero dres to {0}", dress_);
            }
        }
    }
}
