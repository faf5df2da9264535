/*
 * Builds a dialog speech bubble in code as three nested levels. The root carries a
 * HorizontalLayoutGroup, an Animator and a BubbleViewModel. Inside it, a "background" child holds
 * a VerticalLayoutGroup and a sliced Image, and a Text child sits inside the background.
 * BuildInitial creates the root and stores it in the inherited gameobject field, which
 * BuildHierarchy then reads. BuildHierarchy attaches components via GetOrSet, passes the Image,
 * Text and VerticalLayoutGroup to the view model, sets their properties and finishes with
 * CallPostAwake. Every RectTransform is given zero size and offsets, leaving sizing to the nested
 * layout groups.
 */
using TalriTec.Utils;
using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassDialogBubble : GenClassTextPrefab
    {
        public GenClassDialogBubble()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("dialogBubble");
        }

        public override void BuildHierarchy()
        {
            var canvasrenderer = gameobject.GetOrSet<CanvasRenderer>();
            var horizontallayoutgroup = gameobject.GetOrSet<HorizontalLayoutGroup>();
            var bubbleviewmodel = gameobject.GetOrSet<BubbleViewModel>();
            var animator = gameobject.GetOrSet<Animator>();
            var rectTransform = gameobject.GetOrSet<RectTransform>();
            var GameObject = new GameObject("background");
            GameObject.layer = 5;
            GameObject.transform.parent = gameobject.transform;
            var verticallayoutgroup = GameObject.GetOrSet<VerticalLayoutGroup>();
            var canvasrenderer0 = GameObject.GetOrSet<CanvasRenderer>();
            var image = GameObject.GetOrSet<Image>();
            var rectTransform0 = GameObject.GetOrSet<RectTransform>();
            // The text child is parented to the background rather than to the root, so the
            // background's vertical layout group arranges it.
            var GameObject0 = new GameObject("GameObject");
            GameObject0.layer = 5;
            GameObject0.transform.parent = GameObject.transform;
            var canvasrenderer1 = GameObject0.GetOrSet<CanvasRenderer>();
            var text = GameObject0.GetOrSet<Text>();
            var rectTransform1 = GameObject0.GetOrSet<RectTransform>();
            // All three references must be in place before CallPostAwake runs at the end of the
            // method.
            bubbleviewmodel.background = image;
            bubbleviewmodel.text = text;
            bubbleviewmodel.verticalLayoutGroup = verticallayoutgroup;
            canvasrenderer.isMask = false;
            horizontallayoutgroup.spacing = 0f;
            horizontallayoutgroup.childForceExpandWidth = true;
            horizontallayoutgroup.childForceExpandHeight = true;
            horizontallayoutgroup.padding = new RectOffset(0, 0, 0, 0);
            horizontallayoutgroup.childAlignment = TextAnchor.UpperLeft;
            horizontallayoutgroup.useGUILayout = true;
            // applyRootMotion lets animation clips move the root transform, and AlwaysAnimate
            // keeps the Animator updating even when the bubble is not visible. No animator
            // controller is assigned here.
            animator.applyRootMotion = true;
            animator.updateMode = AnimatorUpdateMode.Normal;
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            // The root is anchored to its parent's bottom-left corner as a zero-size point.
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0f, 0f);
            rectTransform.anchorMin = new Vector2(0f, 0f);
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(0f, 0f);
            rectTransform.sizeDelta = new Vector2(0f, 0f);
            rectTransform.anchoredPosition = new Vector2(0f, 0f);
            rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            verticallayoutgroup.spacing = 0f;
            verticallayoutgroup.childForceExpandWidth = true;
            verticallayoutgroup.childForceExpandHeight = true;
            verticallayoutgroup.padding = new RectOffset(0, 0, 0, 0);
            verticallayoutgroup.childAlignment = TextAnchor.UpperLeft;
            verticallayoutgroup.useGUILayout = true;
            canvasrenderer0.isMask = false;
            // Sliced keeps the sprite's border regions unscaled while stretching its centre, so
            // the background can grow with the text. The fill settings below only take effect for
            // the Filled type.
            image.type = Image.Type.Sliced;
            image.preserveAspect = false;
            image.fillCenter = true;
            image.fillMethod = Image.FillMethod.Radial360;
            image.fillAmount = 1f;
            image.fillClockwise = true;
            image.fillOrigin = 0;
            image.eventAlphaThreshold = 1f;
            image.maskable = true;
            image.useGUILayout = true;
            rectTransform0.pivot = new Vector2(0.5f, 0.5f);
            // Anchored to the root's top-left with zero offsets, the background starts as a point
            // until the root's HorizontalLayoutGroup gives it a size.
            rectTransform0.anchorMax = new Vector2(0f, 1f);
            rectTransform0.anchorMin = new Vector2(0f, 1f);
            rectTransform0.offsetMax = new Vector2(0f, 0f);
            rectTransform0.offsetMin = new Vector2(0f, 0f);
            rectTransform0.sizeDelta = new Vector2(0f, 0f);
            rectTransform0.anchoredPosition = new Vector2(0f, 0f);
            rectTransform0.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform0.localScale = new Vector3(1f, 1f, 1f);
            canvasrenderer1.isMask = false;
            text.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            // The preset text is two long sentences. At fontSize 36 with Wrap it spans several
            // lines, and Truncate cuts any line that does not fit the rect's height.
            text.text = "Согласен ли ты сделать щедрый взнос в наш фонд? Согласен ли ты сделать щедрый взнос в наш элитный фонд?";
            text.supportRichText = true;
            text.resizeTextForBestFit = false;
            text.resizeTextMinSize = 10;
            text.resizeTextMaxSize = 40;
            text.alignment = TextAnchor.MiddleLeft;
            text.fontSize = 36;
            text.horizontalOverflow = HorizontalWrapMode.Wrap;
            text.verticalOverflow = VerticalWrapMode.Truncate;
            text.lineSpacing = 1f;
            text.fontStyle = FontStyle.Normal;
            text.maskable = true;
            // Colour channels are floats from 0 to 1, so (0, 0.227451, 0.4392157, 1) is an opaque
            // dark blue.
            text.color = new Color(0f, 0.227451f, 0.4392157f, 1f);
            text.useGUILayout = true;
            rectTransform1.pivot = new Vector2(0.5f, 0.5f);
            rectTransform1.anchorMax = new Vector2(0f, 1f);
            rectTransform1.anchorMin = new Vector2(0f, 1f);
            rectTransform1.offsetMax = new Vector2(0f, 0f);
            rectTransform1.offsetMin = new Vector2(0f, 0f);
            rectTransform1.sizeDelta = new Vector2(0f, 0f);
            rectTransform1.anchoredPosition = new Vector2(0f, 0f);
            rectTransform1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            rectTransform1.localScale = new Vector3(1f, 1f, 1f);
            // Runs after the background, text and layout group references are set and every
            // component is configured.
            bubbleviewmodel.CallPostAwake();
        }
    }
}
