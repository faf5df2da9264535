/*
 * Debug widget that lists every actor with a room as a DebugCharacterViewModel clone. The list is
 * built each time the widget is enabled and destroyed when it is disabled. A text filter shows
 * only entries whose title contains the text or whose id equals it; it applies when editing ends
 * or when the submit button is pressed.
 */
using System.Collections.Generic;

using TalriTec.Mvvm;

using Zallanex.DataLayer.GeneratedAmf;

using Ninject;

using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels.Development {
    public class CharacterToggler : GuiWidgetViewModel {
        public InputField characterFilter;

        public DebugCharacterViewModel characterPrefab;

        public GameObject characters;

        public Button submitButton;

        private List<DebugCharacterViewModel> characters_;

        [Inject]
        private ZallanexAmfTestDataContext DataContext {
            get;
            set;
        }

        protected override void OnAwake() {
            characters_ = new List<DebugCharacterViewModel>();
            characterFilter.onEndEdit.AddListener(OnFilter_);
            submitButton.onClick.AddListener(OnSubmit_);
        }

        private void OnSubmit_() {
            OnFilter_(characterFilter.text);
        }

        private void OnFilter_(string filter) {
            foreach (DebugCharacterViewModel character in characters_) {
                // Contains is case-sensitive, and an empty filter is contained in every title, so
                // clearing the filter shows all entries.
                if (character.Actor.title.Contains(filter)) {
                    character.gameObject.SetActive(true);
                } else if (character.Actor.id.ToString().Equals(filter)) {
                    character.gameObject.SetActive(true);
                } else {
                    character.gameObject.SetActive(false);
                }
            }
        }

        private void OnEnable() {
            foreach (var actor in DataContext.actors.Values) {
                // Actors without a room are not listed.
                if (actor.ActorRoom == null)
                    continue;
                GameObject go = Instantiate(characterPrefab.gameObject) as GameObject;
                DebugCharacterViewModel ch = go.GetComponent<DebugCharacterViewModel>();
                if (ch == null) {
                    continue;
                }

                ch.Actor = actor;
                ch.transform.SetParent(characters.transform, false);
                characters_.Add(ch);
            }
        }

        /// <summary>
        /// Destroying and clearing here keeps the next OnEnable from adding a second set of
        /// entries.
        /// </summary>
        private void OnDisable() {
            foreach (DebugCharacterViewModel character in characters_) {
                Destroy(character.gameObject);
            }

            characters_.Clear();
        }
    }
}
