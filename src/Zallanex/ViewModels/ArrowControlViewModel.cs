/*
 * Spawns arrows at startPoint, slides them left each frame and judges CheerleaderClickEvent
 * directions against the oldest unjudged arrow. Every arrow goes into two collections: arrows,
 * which drives movement and deletion, and queueArrowClicks, which holds the arrows still awaiting
 * a click. An arrow leaves the queue when it is clicked inside a zone or when it reaches
 * finishZone, and it leaves the list when it enters deleteZone. Stop halts Update and removes all
 * arrows, Initialize resumes spawning, and Reset only restores Speed.
 */
using System.Collections.Generic;
using System.Linq;
using TalriTec.Mvvm;
using UnityEngine;

namespace Zallanex.ViewModels
{
    public class ArrowControlViewModel : ViewModelBase
    {
        public ArrowViewModel arrowPrefab;
        
        public float spacing;
        
        public RectTransform startPoint;
        
        public List<ArrowZoneViewModel> clickedZones;
        public ArrowZoneViewModel deleteZone;
        public ArrowZoneViewModel finishZone;
        
        private Queue<ArrowViewModel> queueArrowClicks;
        private List<ArrowViewModel> arrows;

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>
        /// Returns the horizontal world distance from startPoint to the first zone flagged bonus,
        /// or 0 when no zone has that flag.
        /// </summary>
        public float Width
        {
            get
            {
                var width = 0F;
                foreach (var zone in clickedZones.Where(zone => zone.bonus))
                {
                    width = Mathf.Abs(startPoint.position.x - zone.RectTransform.position.x);
                    break;
                }

                return width;
            }
        }

        public float Speed { get; set; }

        private bool stoping_ = false;
        
        private void CheerleaderClickEventHandler_(Directions direction)
        {
            if (queueArrowClicks.Count == 0)
                return;
            ArrowZoneViewModel zone = null;
            // The first zone in list order that contains the oldest queued arrow is used. If no
            // zone contains it, the click is ignored and the arrow stays queued.
            foreach (var z in clickedZones.Where(z => z.Contains(queueArrowClicks.Peek().RectTransform.position)))
            {
                zone = z;
                break;
            }
            if (zone == null)
                return;
            var arrow = queueArrowClicks.Dequeue();
            var correct = direction == arrow.Direction;
            arrow.Image.color = correct ? zone.color : Color.red;
            // A wrong direction scores 0 with no bonus and paints the arrow red. A right direction
            // takes the zone's score, bonus and color.
            var result = new CheerleaderResultClickEventArgs(correct ? zone.score : 0, correct ? zone.bonus : false, direction);
            EventAggregator.GetEvent<CheerleaderResultClickEvent>().Publish(result);
        }
        
        protected override void OnAwake()
        {
            queueArrowClicks = new Queue<ArrowViewModel>();
            arrows = new List<ArrowViewModel>();
            Speed = 1F;
            AddSubscription(EventAggregator.GetEvent<CheerleaderClickEvent>().Subscribe(CheerleaderClickEventHandler_));
        }

        private void Update()
        {
            // While stopped, Update returns before spawning or moving anything.
            if(!stoping_)
            {
                if (arrows.Count == 0) {
                    CreateArrowWithRandomDirection();
                } else {
                    var lastArrow = arrows[arrows.Count - 1];
                    // anchoredPosition is measured from the arrow's anchor under startPoint, so a
                    // new arrow spawns once the newest one has travelled its own width plus
                    // spacing. For example, a 40-wide arrow with spacing 10 leaves a 50-unit gap.
                    if (Vector3.Distance(Vector3.zero, lastArrow.RectTransform.anchoredPosition) >= (lastArrow.RectTransform.rect.width + spacing))
                        CreateArrowWithRandomDirection();
                }
            }
            else
            {
                return;
            }
                
            foreach (var arrow in arrows)
            {
                var arrowRect = arrow.RectTransform;
                // The shift is Time.deltaTime * Speed in world units, so Speed is world units per
                // second.
                arrowRect.position -= new Vector3(Time.deltaTime * Speed, 0F, 0F);
            }

            // An arrow that reaches finishZone unclicked is dropped from the queue without any
            // result being published, and later clicks are judged against the next arrow.
            if ((queueArrowClicks.Count > 0) && finishZone.Contains(queueArrowClicks.Peek().RectTransform.position))
                queueArrowClicks.Dequeue();

            if (arrows.Count == 0) return;

            var first = arrows[0];
            // Only the oldest arrow is checked, so at most one arrow is destroyed per frame.
            if (!deleteZone.Contains(first.RectTransform.position)) return;

            arrows.Remove(first);
            Destroy(first.gameObject);
        }

        private void CreateArrowWithRandomDirection()
        {
            var arrow = Instantiate(arrowPrefab) as ArrowViewModel;
            arrow.transform.SetParent(startPoint, false);
            arrow.RandomizeDirection();
            arrows.Add(arrow);
            queueArrowClicks.Enqueue(arrow);
        }

        public void Stop()
        {
            // Every arrow game object is destroyed and both collections are emptied. After this,
            // Update spawns nothing until Initialize.
            stoping_ = true;
            foreach(var a in arrows)
            {
                Destroy(a.gameObject);
            }
            foreach (var q in queueArrowClicks)
            {
                Destroy(q.gameObject);
            }
            arrows.Clear();
            queueArrowClicks.Clear();
        }

        public void Initialize()
        {
            stoping_ = false;
        }

        public void Reset()
        {
            Speed = 1F;
        }
    }
}
