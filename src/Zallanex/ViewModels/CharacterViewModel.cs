/*
 * Displays one actor's portrait for a chosen emote, either by posing a child IsometricActorLoader
 * skeleton or by showing a texture on this Image. The overloads that take a label or an emote type
 * look up the matching ActorEmotes and fall back to the actor's first emote. They then call the
 * overload that stores Actor and Emote and runs UpdateCharacter_. UpdateCharacter_ uses the
 * skeleton when every non-boot cloth has a bundle for the emote; otherwise it loads the emote's
 * asset bundle or raw image and enables the Image once the texture arrives. OnPostAwake must run
 * first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using TalriTec.Mvvm;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using TalriTec.Threading;
using TalriTec.Utils;
using Log = System.Log;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Utils;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(Image))]
    public class CharacterViewModel : ViewModelBase
    {
        [Inject]
        public IAssetManager AssetManager { get; set; }

        [Inject]
        public MhlAmfTestDataContext DataContext { get; set; }

        protected Image character_
        {
            get { return this.GetOrSet<Image>(); }
        }

        protected RectTransform RectTransform_
        {
            get { return this.GetOrSet<RectTransform>(); }
        }

        private IAssetHandle<Texture2D> characterTextureHandle_ = null;
        private IAssetHandle<AssetBundle> characterBundleHandle_ = null;

        private IsometricActorLoader skeleton = null;
        private Text nameText = null;

        private bool enabled_ = false;
        /// <summary>
        /// Setting false hides the Image at once. Setting true only records the flag, because the
        /// load callbacks in UpdateCharacter_ are what show the Image.
        /// </summary>
        public bool Enabled
        {
            get { return enabled_; }
            set
            {
                enabled_ = value;
                if (!value)
                    character_.enabled = false;
            }
        }

        public CharacterViewModel()
        {
        }

        protected override void OnPostAwake()
        {
            // The search includes inactive children. The skeleton starts hidden and is activated
            // only when UpdateCharacter_ takes the skeleton path.
            skeleton = GetComponentsInChildren<IsometricActorLoader>(true).FirstOrDefault();
            if (skeleton != null)
                skeleton.gameObject.SetActive(false);

            if (transform.Find("nameText"))
                nameText = transform.Find("nameText").GetComponent<Text>();
        }

        private Actors actor_ = null;

        public Actors Actor
        {
            get
            {
                return actor_;
            }
            private set
            {
                actor_ = value;
                // Changing the actor clears the emote, so Actor must be set before Emote, as
                // SetActorAndEmote does.
                Emote = null;
            }
        }

        private ActorEmotes emote_ = null;

        public ActorEmotes Emote
        {
            get
            {
                return emote_;
            }
            private set
            {
                emote_ = value;
            }
        }

        public void SetActorAndEmote(Actors actor, ActorEmotes emote, bool setNativeSize = false)
        {
            // actor.title is read here, so a null actor throws before any state changes.
            Debug.Log(string.Format("set emote '{0}' '{1}'", actor.title, emote == null || emote.Skeleton == null ? "-" : emote.Skeleton.title));

            Actor = actor;
            Emote = emote;
            Enabled = true;
            UpdateCharacter_(setNativeSize);
        }

        public void SetActorAndEmote(Actors actor, string emoteType, bool setNativeSize = false)
        {
            try
            {
                // Matches by the emote type's label and falls back to the actor's first emote. If
                // the actor has no emotes, nothing changes.
                var emotion = actor.ActorEmotesActor.FirstOrDefault(e => e.EmoteType.label == emoteType);
                if (emotion == null)
                {
                    Logger.AddRecord(string.Format("Character [{0}] - {1} has no emote {2}", actor.id, actor.title, emoteType), Logger.LoggerLevel.INFO);
                    emotion = actor.ActorEmotesActor.FirstOrDefault();
                }

                if (emotion != null)
                    SetActorAndEmote(actor, emotion, setNativeSize);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to get emotion {0} for character [{1}] - {2}: {3}", emoteType, actor.id, actor.title, ex.ToString());
            }
        }

        public void SetActorAndEmote(Actors actor, ActorEmoteTypes emoteType, bool setNativeSize = false)
        {
            // A null type falls back to ActorEmoteTypes.Neutral.
            if (emoteType == null)
            {
                SetActorAndEmote(actor, ActorEmoteTypes.Neutral, setNativeSize);
                return;
            }

            try
            {
                // Matches by emote type code instead of label, with the same fallback as the
                // string overload.
                var emotion = actor.ActorEmotesActor.FirstOrDefault(s => s.emoteTypeCode == emoteType.code);
                if (emotion == null)
                {
                    Logger.AddRecord(string.Format("Character [{0}] - {1} has no emote {2}", actor.id, actor.title, emoteType.label), Logger.LoggerLevel.INFO);
                    emotion = actor.ActorEmotesActor.FirstOrDefault();
                }

                if (emotion != null)
                    SetActorAndEmote(actor, emotion, setNativeSize);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to get emotion {0} for character [{1}] - {2}: {3}", emoteType.title, actor.id, actor.title, ex.ToString());
            }
        }

        public void UpdateCharacter_(bool setNativeSize)
        {
            // A missing actor or emote clears the asset handles and hides the Image, leaving the
            // portrait blank.
            if (Actor == null || Emote == null)
            {
                Debug.LogError("premature exit from update character");
                Cleanup();
                character_.enabled = false;
                return;
            }

            Cleanup();

            if (nameText != null)
                transform.Find("nameText").GetComponent<Text>().text = actor_.title;

            if (skeleton != null && emote_.Skeleton != null)
            {
                // Finds the first non-boot cloth of the actor that has no EmotionParts entry for
                // this emote with a non-empty bundle name in its cloth's emotionsBundle. One such
                // cloth is enough to rule out the skeleton.
                var badCloth = skeleton.GetClothOfActor(actor_).Where(c => c != null && c.ClothType.code != ClothTypes.Boots).FirstOrDefault(c => c.ClothPartsCloth.OfType<EmotionParts>().Where(p => p.emotionId == emote_.id && p.Cloth.emotionsBundle != null && p.Cloth.emotionsBundle.ContainsKey(emote_.id) && !string.IsNullOrEmpty(p.Cloth.emotionsBundle[emote_.id])).Count() == 0);
                if (badCloth != null)
                {
                    // After this log, the skeleton path is abandoned and the code falls through to
                    // the flat image below.
                    Debug.LogError(string.Format("bad bundles for cloth '{0}', emotion '{1}'", badCloth.title, emote_ != null ? emote_.Skeleton.title : "(null)"));
                }
                else
                {
                    // The flat Image is hidden and its sprite is cleared, so only the skeleton
                    // shows. The return below skips the image load.
                    character_.enabled = false;
                    character_.sprite = null;
                    skeleton.gameObject.SetActive(true);
                    skeleton.ignoreBoots = true;
                    skeleton.UndressAll();
                    skeleton.Emotion = emote_;
                    skeleton.Actor = actor_;
                    skeleton.GetComponent<IsometricActor>().ZOrder = 10;
                    skeleton.renderer.sortingLayerName = "Top layer";

                    return;
                }
            }

            if (skeleton != null)
                skeleton.gameObject.SetActive(false);

            // A non-empty unityBundle takes priority over Emote.image.
            if (Emote.unityBundle.NotEmpty())
            {
                characterBundleHandle_ = AssetManager.Get<AssetBundle>(Emote.unityBundle);
                characterBundleHandle_.LazyCallOnAssetLoaded(ab =>
                {
                    // The bundle's mainAsset must be a Texture2D. Anything else logs an error and
                    // leaves the Image hidden.
                    var tex = ab != null ? ab.mainAsset as Texture2D : null;
                    if (tex != null)
                    {
                        // The sprite covers the whole texture, with its pivot at the centre.
                        character_.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                        if (setNativeSize)
                        {
                            // On SD devices the size is set to the texture's pixel dimensions.
                            // Elsewhere, SetNativeSize sizes the Image from the sprite.
                            if (MhlUtils.IsSdDevice())
                                character_.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.FloorToInt(tex.width), Mathf.FloorToInt(tex.height));
                            else
                                character_.SetNativeSize();
                        }
                        character_.enabled = true;
                    }
                    else
                        Log.Error("Character emote error load bundle");
                });
            }
            else
            {
                Debug.Log("portrait: showing raw image");
                // The returned handle is kept in characterTextureHandle_ until Cleanup, and the
                // Image is enabled once the texture arrives.
                characterTextureHandle_ = character_.LazyUpdateFromAsset(Emote.image, tex =>
                {
                    character_.enabled = true;
                }, setNativeSize);
            }
        }

        public void SetFlipX(bool flip)
        {
            // Using the absolute X scale means each call sets the direction rather than toggling
            // it.
            var x = Mathf.Abs(RectTransform_.localScale.x);
            var y = RectTransform_.localScale.y;
            var z = RectTransform_.localScale.z;
            RectTransform_.localScale = new Vector3(flip ? -x : x, y, z);
            if (nameText != null)
            {
                var localScale = nameText.transform.localScale;
                // nameText is a child of this transform, so flipping both gives it a net X scale
                // of -1 × -1 = 1, and the name stays readable.
                localScale.x = Mathf.Abs(localScale.x) * (flip ? -1 : 1);
                nameText.transform.localScale = localScale;
            }
        }

        /// <summary>
        /// Only drops this view's references to the asset handles. The Image and the skeleton are
        /// left as they are.
        /// </summary>
        public void Cleanup()
        {
            characterTextureHandle_ = null;
            characterBundleHandle_ = null;
        }
    }
}
