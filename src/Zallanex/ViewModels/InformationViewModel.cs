/*
 * Shows a floating rating image for each scored hit. On every CheerleaderResultClickEvent it
 * clones a prefab under the start point and picks a sprite by score. It then tweens the clone to
 * the finish point over half a second and destroys it.
 */
using System;

using TalriTec.Infrastructure;
using TalriTec.Mvvm;


using Ninject;

using UnityEngine;
using UnityEngine.UI;

using Holoville.HOTween;

namespace Zallanex.ViewModels {
    public class InformationViewModel: TalriTec.Mvvm.ViewModelBase {
        public GameObject infoPrefab;

        public RectTransform start;

        public RectTransform finish;

        public Sprite imagePerfect;

        public Sprite imageExcellent;

        public Sprite imageGood;

        private int mult_ = 1;

        [Inject]
        private Infrastructure.ISpriteManager sprites { get; set; }

        protected override void OnAwake() {
            AddSubscription(EventAggregator.GetEvent<CheerleaderResultClickEvent>().Subscribe(CheerleaderResultClickEventHandler_));
            AddSubscription(EventAggregator.GetEvent<CheerleaderMultChangeEvent>().Subscribe(CheerleaderMultChangeEventHandler_));
        }

        private void CheerleaderMultChangeEventHandler_(int obj) {
            mult_ = obj;
        }

        private void CheerleaderResultClickEventHandler_(CheerleaderResultClickEventArgs obj) {
            GameObject go = (GameObject)Instantiate(infoPrefab);
            go.transform.SetParent(start, false);
            Image img = go.GetComponent<Image>();
            // Uses the score before the multiplier. 60 is Perfect, 30 is Excellent and 10 is Good,
            // while 50 counts as Excellent and 25 as Good. Zero or less shows nothing, and the
            // clone is destroyed at once.
            if(obj.Score > 50) {
                img.sprite = imagePerfect;
            } else if(obj.Score > 25) {
                img.sprite = imageExcellent;
            } else if(obj.Score > 0) {
                img.sprite = imageGood;
            } else {
                Destroy(go);
                return;
            }
            img.SetNativeSize();

            // Tweens the world position toward the finish point and destroys the clone when the
            // tween completes.
            HOTween.To(go.transform, 0.5f, new TweenParms().Prop("position", finish.transform.position).
                OnComplete(() => { Destroy(go.gameObject); }));
        }
    }
}
