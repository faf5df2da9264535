/*
 * Turns four on-screen buttons and the arrow keys into CheerleaderClickEvent publications that
 * carry a direction, so clicks and key presses reach subscribers by the same route.
 */
using TalriTec.Mvvm;

using UnityEngine;
using UnityEngine.UI;



namespace Zallanex.ViewModels {
    public class CheerleaderControllerViewModel : ViewModelBase {
        public Button upButton;

        public Button downButton;

        public Button leftButton;

        public Button rightButton;

        protected override void OnAwake() {
            upButton.onClick.AddListener(upButtonClickHandler_);
            downButton.onClick.AddListener(downButtonClickHandler_);
            leftButton.onClick.AddListener(leftButtonClickHandler_);
            rightButton.onClick.AddListener(rightButtonClickHandler_);
        }

        /// <summary>
        /// Polled every frame. The else-if chain publishes at most one direction per frame, and Up
        /// wins over Down, Left and Right when several keys go down in the same frame.
        /// </summary>
        private void Update() {
            if(Input.GetKeyDown(KeyCode.UpArrow))
                upButtonClickHandler_();
            else if(Input.GetKeyDown(KeyCode.DownArrow))
                downButtonClickHandler_();
            else if(Input.GetKeyDown(KeyCode.LeftArrow))
                leftButtonClickHandler_();
            else if(Input.GetKeyDown(KeyCode.RightArrow))
                rightButtonClickHandler_();
        }

        /// <summary>
        /// All four handlers publish the same event type and differ only in the Directions value
        /// they send.
        /// </summary>
        private void rightButtonClickHandler_() {
            EventAggregator.GetEvent<CheerleaderClickEvent>().Publish(Directions.Right);
        }

        private void leftButtonClickHandler_() {
            EventAggregator.GetEvent<CheerleaderClickEvent>().Publish(Directions.Left);
        }

        private void upButtonClickHandler_() {
            EventAggregator.GetEvent<CheerleaderClickEvent>().Publish(Directions.Up);
        }

        private void downButtonClickHandler_() {
            EventAggregator.GetEvent<CheerleaderClickEvent>().Publish(Directions.Down);
        }
    }
}
