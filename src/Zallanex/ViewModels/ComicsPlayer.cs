/*
 * Plays a comic as a sequence of strips. On PlayComicsEvent it reopens the widget and finds the
 * comic's strips ordered by sequence. It clones a template for each strip with its caption and
 * loads each strip's bundle asynchronously into that clone's image. The next button reveals strips
 * one at a time, sliding each new one in from the right over the previous. After the last strip it
 * runs the comic's completion action or shows the current map. Closing destroys the clones and
 * unloads unused assets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalriTec.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;


namespace Zallanex.ViewModels {
    public class ComicsPlayer : GuiWidgetViewModel {
        public GameObject stripBase;

        public Button nextButton;

        private Comics comics;
        private List<IAssetHandle<AssetBundle>> loaders = new List<IAssetHandle<AssetBundle>>();

        private List<ComicStrip> comicStrips;
        private int current;
        private List<GameObject> strips;

        [Inject]
        private ZallanexAmfTestDataContext dataContext { get; set; }

        [Inject]
        private IAssetManager assetManager { get; set; }

        [Inject]
        private TalriTec.EventModel.IEventAggregator eventAggregator { get; set; }

        [Inject]
        private IAudioManager AudioManager {
            get;
            set;
        }

        protected override void OnPostAwake() {
            eventAggregator.GetEvent<PlayComicsEvent>().Subscribe(a => { PlayComics(a.comicsId); });
            nextButton.onClick.AddListener(OnNext);
        }

        public void PlayComics(int comicsId) {
            Debug.Log("playing comics #" + comicsId);
            // Closing first destroys the clones from any comic already shown before new ones are
            // built.
            if (IsOpen) {
                Close();
            }

            Open();


            // For an unknown id, an error is logged and the method stops after the widget has been
            // opened.
            if (!dataContext.comics.ContainsKey(comicsId)) {
                Debug.LogError("no comics with id " + comicsId);
                return;
            }
            comics = dataContext.comics[comicsId];
            comicStrips = dataContext.comicStrip.Values.Where(s => s.comicsId == comics.id).OrderBy(s => s.sequence).ToList();

            strips = new List<GameObject>();
            // Counts pending bundle loads. Each callback decrements it, and the last one hides the
            // splash screen; with three strips, the third load hides it. With no strips no
            // callback runs here.
            int loadsLeft = comicStrips.Count();
            foreach (var strip in comicStrips) {
                GameObject go = (GameObject) Instantiate(stripBase);
                // Clones become siblings of the template and are reset to zero offset and size
                // delta with unit scale, so each one sits on its parent's anchors like the
                // template.
                go.transform.SetParent(stripBase.transform.parent, true);
                go.GetComponent<RectTransform>().localPosition = Vector3.zero;
                go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                go.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                go.GetComponent<RectTransform>().localScale = Vector3.one;
                Image image = go.transform.Find("Image").GetComponent<Image>();

                Debug.Log("loading comics strip: " + (strip.bundle ?? "(null)"));
                loaders.Add(assetManager.Get<AssetBundle>(strip.bundle));
                loaders.Last().LazyCallOnAssetLoaded(bundle => {
                    // The callback can arrive after OnClose has destroyed the clone, and Unity's
                    // null check on the destroyed Image then returns early.
                    if (image == null) {
                        return;
                    }
                    // Single requires each bundle to hold exactly one Texture2D, otherwise it
                    // throws InvalidOperationException.
                    Texture2D tex = bundle.LoadAll(typeof(Texture2D)).Cast<Texture2D>().Single();
                    image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one / 2);
                    Debug.Log(loadsLeft - 1);
                    if (--loadsLeft == 0) {
                        Infrastructure.NiftyInsert.Get<ISplashScreen>().Hide();
                    }
                });

                var text = go.transform.Find("Label/Text").GetComponent<Text>();
                text.text = strip.text;

                strips.Add(go);
            }

            stripBase.gameObject.SetActive(false);
            current = 0;
            Refresh();
        }

        protected override void OnClose() {
            loaders.Clear();
            strips.ForEach(s => { DestroyImmediate(s); });
            System.GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        private void Refresh() {
            // Only the current strip and the one before it stay active. At current 2, strips 1 and
            // 2 show, and at current 0 only strip 0 shows.
            strips.ForEach(s => { s.SetActive(strips.IndexOf(s) == current || strips.IndexOf(s) == current - 1); });
        }

        private void OnNext() {
            // With four strips, pressing next at current 3 finishes the comic instead of
            // advancing.
            if (current + 1 >= strips.Count) {
                Debug.Log("done");
                Done();
                return;
            }

            ++current;
            Debug.Log("next " + current);
            Refresh();
            // The new strip starts one reference-resolution width to the right and tweens to the
            // origin over 0.5 s, covering the previous strip, which stays active.
            strips[current].transform.localPosition = Vector3.right * GetComponentInParent<CanvasScaler>().referenceResolution.x;
            Holoville.HOTween.HOTween.To(strips[current].transform, 0.5f,
                                         new Holoville.HOTween.TweenParms().Prop("localPosition", Vector3.zero)
                                                                           .Ease(Holoville.HOTween.EaseType.EaseInOutQuad)
                );
            if(AudioManager != null) {
                AudioManager.PlaySoundByCode("comics_next");
            }
        }

        private void Done() {            
            // A set completion action takes precedence; otherwise the map from the game settings
            // is shown.
            if (comics.onComplete.IsSet) {
                comics.onComplete.Value.Invoke();
            } else {
                var mapId = Infrastructure.NiftyInsert.Get<ZallanexAmfTestDataContext>().gameSettings.currentMapId;
                GlobalCommands.ShowMap.Execute(mapId);
            }
        }
    }
}
