/*
 * Lays out dialog bubbles one at a time and fades them at the edges of a scroll area. AddBubble
 * only queues a creation action. Update runs the next queued action only when no bubble is
 * mid-animation, and waits until the current bubble's animator leaves the "bubbleAnimation" state
 * before moving it to the list of finished bubbles. Every frame, each finished bubble gets an
 * alpha from its distance to the up and down marker points, or 0 when it lies outside the zone's
 * world rectangle.
 */
using TalriTec.Mvvm;
using TalriTec.Infrastructure;
using TalriTec.Threading;

using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(ScrollRect))]
    public class BubbleZoneViewModel : ViewModelBase
    {
        #region Поля
        public RectTransform upPoint, downPoint;
        public VerticalLayoutGroup dialogs;
        /// <summary>
        /// Pending bubble creations, run in order, one after each finished entry animation.
        /// </summary>
        private Queue<System.Action> createBubblesActions_;
        private List<BubbleViewModel> bubbles_;
        /// <summary>
        /// The bubble whose entry animation is still playing; null when there is none.
        /// </summary>
        private BubbleViewModel currentBubble_;
        /// <summary>
        /// Zone rectangle in world space, used to tell whether a bubble lies inside the visible
        /// area.
        /// </summary>
        private Rect rectWorld_;
        #endregion

        #region Свойства
        private RectTransform RectTransform_ { get { return GetComponent<RectTransform>(); } }

        public ScrollRect ScrollRect { get; private set; }

        #endregion

        #region Частные методы

        protected override void OnAwake()
        {
            ScrollRect = GetComponent<ScrollRect>();

            createBubblesActions_ = new Queue<System.Action>();

            bubbles_ = new List<BubbleViewModel>();

            // Posted to the dispatcher rather than computed here, so the rect and position are
            // read after this awake step; the rect keeps the local size but is centred on the
            // world position.
            Dispatcher.Current.PostTask(() =>
            {
                rectWorld_ = new Rect(RectTransform_.rect);
                rectWorld_.center = transform.position;
            });
        }
        #endregion

        #region Общественные методы

        public void AddBubble(BubbleDirection direction, string text)
        {
            System.Action createBubbleAction = () =>
                {
                    var bubble = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassDialogBubble, BubbleViewModel>(dialogs.GetComponent<RectTransform>());
                    bubble.SetText(text);
                    bubble.SetDirection(direction);

                    Dispatcher.Current.PostTask(() =>
                    {
                        if (ScrollRect != null && ScrollRect.verticalScrollbar != null)
                        {
                            // A vertical scrollbar value of 0 is the bottom, so the view scrolls
                            // to the newest bubble 100 ms after it is created.
                            ScrollRect.verticalScrollbar.value = 0;
                        }
                    }, System.TimeSpan.FromMilliseconds(100));

                    currentBubble_ = bubble;
                };

            createBubblesActions_.Enqueue(createBubbleAction);
        }
        #endregion

        #region Перегрузки методов Пост Конструкторов и Деструкторов
        protected override void OnDestruction()
        {
            if (createBubblesActions_ != null)
            {
                createBubblesActions_.Clear();
            }
        }
        #endregion

        #region Методы Unity
        private void Update()
        {
            if (currentBubble_ != null)
            {
                // While the animator stays in the entry state, nothing else is created; once it
                // leaves, the bubble joins the faded list. Because of the else, the next queued
                // bubble is created on a later frame than this hand-off.
                if (!currentBubble_.Animator.GetCurrentAnimatorStateInfo(0).IsName("bubbleAnimation"))
                {
                    bubbles_.Add(currentBubble_);
                    currentBubble_ = null;
                }
            }
            else if (createBubblesActions_.Count > 0)
            {
                createBubblesActions_.Dequeue().Invoke();
            }
            
            foreach(var bubble in bubbles_)
            {
                if(rectWorld_.Contains(bubble.RectTransform.position))
                {
                    float distanceToUp = Vector3.Distance(bubble.RectTransform.position, upPoint.position);
                    float distanceToDown = Vector3.Distance(bubble.RectTransform.position, downPoint.position);
                    float alpha;

                    // Alpha is the distance to the nearer marker divided by half the bubble
                    // height: with height 80, a distance of 20 gives 0.5 and 40 gives 1; larger
                    // distances give values above 1.
                    if (distanceToUp < distanceToDown)
                    {
                        alpha = distanceToUp / (bubble.RectTransform.rect.height / 2);
                    }
                    else
                    {
                        alpha = distanceToDown / (bubble.RectTransform.rect.height / 2);
                    }

                    bubble.Alpha = alpha;
                }
                else
                {
                    // Bubbles outside the zone are fully hidden.
                    bubble.Alpha = 0;
                }
            }
        }
        #endregion
    }
}
