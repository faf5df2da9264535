/*
 * Hosts the cheerleader minigame outside a match. A start event stores the minigame and its
 * settings, then triggers the show command. A state event instantiates the cheerleader prefab
 * under this object and initializes it with those stored settings. A finish event restores the top
 * bar, reports the end of the minigame with a pass flag, and tears the instance down. The stored
 * settings link the start and state handlers, so the start event must arrive first.
 */
using System;

using TalriTec.Infrastructure;

using Ninject;

using UnityEngine;

using TalriTec.Mvvm;

namespace Zallanex.ViewModels {
    public class Cheerleader : ViewModelBase {
        private CheerleaderViewModel CheerleaderViewModel_;

        private IAssetHandle<GameObject> cheerleaderPrefabHandle_;

        /// <summary>
        /// Static, so the values stored by the start handler are shared by every instance of this
        /// class, including the one that later handles the state event.
        /// </summary>
        private static DataLayer.GeneratedAmf.Minigames minigame_;

        private static DataLayer.GeneratedAmf.CheerleaderSettings cheerleaderSetting_;

        [Inject]
        private IPrefabManager PrefabManager_ { get; set; }

        protected override void OnAwake() {
            EventAggregator.GetEvent<Events.CheerleaderStartEvent>().Subscribe(CheerleaderStartEventHandler_);
            EventAggregator.GetEvent<Events.CheerleaderFinishEvent>().Subscribe(CheerleaderFinishEventHandler_);
            AddSubscription(EventAggregator.GetEvent<Events.CheerleaderStateEvent>().Subscribe(CheerlederStateHandler_));
        }

        private void CheerleaderStartEventHandler_(Events.CheerleaderStartEventArgs obj) {
            minigame_ = obj.Minigame;
            cheerleaderSetting_ = obj.CheerleaderSetting;
            GlobalCommands.ShowCheerleader.Execute(-1);
        }

        private void CheerlederStateHandler_() {
            EventAggregator.GetEvent<Events.ToggleTopBarEvent>().Publish(false);
            cheerleaderPrefabHandle_ = PrefabManager_.Get(Infrastructure.Prefabs.GuiCheerleaderCheerleader);
            GameObject go = (GameObject)Instantiate(cheerleaderPrefabHandle_.Asset);
            CheerleaderViewModel_ = go.GetComponent<CheerleaderViewModel>();
            // Passing false keeps the prefab's local layout rather than its world position under
            // this parent.
            CheerleaderViewModel_.transform.SetParent(transform, false);
            CheerleaderViewModel_.Initialize(cheerleaderSetting_);
        }

        private void CheerleaderFinishEventHandler_(Events.CheerleaderFinishEventArgs obj) {
            EventAggregator.GetEvent<Events.ToggleTopBarEvent>().Publish(true);

            Action act = () => {
                EventAggregator.GetEvent<CheerleaderCompleteEvent>().Publish(new CheerleaderCompleteEventArgs(obj.Point));
            };
            EventAggregator.GetEvent<Events.EndOfMinigameEvent>().Publish(new Events.EndOfMinigameEventArgs(
                minigame_, obj.Point >= cheerleaderSetting_.completePoint, act));
            // The instance and handle references are cleared so the next state event builds a
            // fresh instance.
            Destroy(CheerleaderViewModel_.gameObject);
            CheerleaderViewModel_ = null;
            cheerleaderPrefabHandle_ = null;
        }
    }
}
