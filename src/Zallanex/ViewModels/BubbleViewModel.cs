/*
 * One speech bubble in the dialog log, with fade and side styling. SetDirection picks the animator
 * controller, background sprite and paddings for a left or right bubble. The zone view reads the
 * Animator to know when the bubble's entry animation is over, then drives Alpha each frame to fade
 * it near the zone edges.
 */
using TalriTec.Extensions;
using TalriTec.Mvvm;
using TalriTec.Infrastructure;

using UnityEngine;
using UnityEngine.UI;

using Zallanex.Infrastructure;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(HorizontalLayoutGroup), typeof(Animator))]
    public class BubbleViewModel : ViewModelBase
    {
        #region Поля
        public Image background;

        public Text text;

        public VerticalLayoutGroup verticalLayoutGroup;

        /// <summary>
        /// Backing value of Alpha; it starts at 0 until OnPostAwake sets it to 1.
        /// </summary>
        private float alpha;

        /// <summary>
        /// Holds the animation asset handle whose controller the Animator uses.
        /// </summary>
        private IAssetHandle<RuntimeAnimatorController> animationHandle_;
        #endregion

        #region Свойства

        #region Базовые
        public RectTransform RectTransform { get { return GetComponent<RectTransform>(); } }

        public HorizontalLayoutGroup HorizontalLayoutGroup { get { return GetComponent<HorizontalLayoutGroup>(); } }

        public Animator Animator { get { return GetComponent<Animator>(); } }

        public float Alpha
        {
            get { return alpha; }
            set
            {
                // Setting the current value does nothing; otherwise both graphics are updated
                // together.
                if (value == Alpha)
                    return;
                // The background is reset to white with the new alpha, while the text keeps its
                // own RGB and only its alpha changes.
                background.color = new Color(1f, 1f, 1f, value);
                text.color = new Color(text.color.r, text.color.g, text.color.b, value);
                alpha = value;
            }
        }
        #endregion

        #region Общие

        [Ninject.Inject]
        private ISpriteManager SpriteManager_ { get; set; }

        [Ninject.Inject]
        private IAnimationManager AnimationManager_ { get; set; }
        #endregion

        #endregion

        #region Частные методы
         protected override void OnPostAwake()
        {
            // Makes the bubble fully opaque on creation; because the field starts at 0, the setter
            // does apply this value.
            Alpha = 1;
        }
        #endregion

        #region Общественные методы
        public void SetText(string dialogText)
        {
            text.text = dialogText;
        }

        public void SetDirection(BubbleDirection bubbleDirection)
        {
            switch (bubbleDirection)
            {
                case BubbleDirection.Left:
                    animationHandle_ = AnimationManager_.Get(Animations.GuiAnimationsDialogAnimationsLeftbubble);
                    Animator.runtimeAnimatorController = animationHandle_.Asset;
                    background.sprite = SpriteManager_.GetSprite(MainGuiHdAtlas.DialogBubbleBlue9SliceHd, true);
                    // The 100-unit padding on the opposite side keeps the bubble off that edge.
                    // Left bubbles use the blue sprite; right bubbles use the flipped white sprite
                    // with mirrored inner padding.
                    HorizontalLayoutGroup.padding.right = 100;
                    verticalLayoutGroup.padding.left = 75;
                    verticalLayoutGroup.padding.right = 30;
                    break;
                case BubbleDirection.Right:
                    animationHandle_ = AnimationManager_.Get(Animations.GuiAnimationsDialogAnimationsRightbubble);
                    Animator.runtimeAnimatorController = animationHandle_.Asset;
                    background.sprite = SpriteManager_.GetSprite(MainGuiHdAtlas.DialogBubbleWhiteFlip9SliceHd, true);
                    HorizontalLayoutGroup.padding.left = 100;
                    verticalLayoutGroup.padding.left = 40;
                    verticalLayoutGroup.padding.right = 70;
                    break;
                // Any other direction leaves the controller, sprite and paddings untouched.
                default:
                    break;
            }
        }
        #endregion
    }
}
