/*
 * Builds a small UI row in code that shows a spent price. The row is a root object with a
 * HorizontalLayoutGroup, a ContentSizeFitter, a CanvasGroup and an AnswerSpentViewModel, holding a
 * "price" Text child followed by an "Image" child. BuildInitial only creates the named root and
 * stores it in the inherited gameobject field. BuildHierarchy reads that field, so a GameObject
 * must already be assigned to it before BuildHierarchy is called. BuildHierarchy then attaches the
 * components through GetOrSet, hands the Text and Image to the view model, sets every layout, text
 * and image property, and ends with CallPostAwake.
 */
using TalriTec.Utils;
using Zallanex.ViewModels;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassDialogAnswerSpent : GenClassTextPrefab
    {
        public GenClassDialogAnswerSpent()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("dialogAnswerSpent");
        }

        public override void BuildHierarchy()
        {
            var horizontallayoutgroup = gameobject.GetOrSet<HorizontalLayoutGroup>();
            var contentsizefitter = gameobject.GetOrSet<ContentSizeFitter>();
            var answerspentviewmodel = gameobject.GetOrSet<AnswerSpentViewModel>();
            var canvasgroup = gameobject.GetOrSet<CanvasGroup>();
            var rectTransform = gameobject.GetOrSet<RectTransform>();

            // Layer 5 is Unity's built-in UI layer. This child is parented to the root first, so
            // the horizontal layout group puts the price before the icon.
            var GameObject = new GameObject("price");
            GameObject.layer = 5;
            GameObject.transform.parent = gameobject.transform;
            var canvasrenderer = GameObject.GetOrSet<CanvasRenderer>();
            var text = GameObject.GetOrSet<Text>();
            var rectTransform0 = GameObject.GetOrSet<RectTransform>();

            var GameObject0 = new GameObject("Image");
            GameObject0.layer = 5;
            GameObject0.transform.parent = gameobject.transform;
            var canvasrenderer0 = GameObject0.GetOrSet<CanvasRenderer>();
            var image = GameObject0.GetOrSet<Image>();
            var layoutelement = GameObject0.GetOrSet<LayoutElement>();
            var rectTransform1 = GameObject0.GetOrSet<RectTransform>();
            answerspentviewmodel.price = text;
            answerspentviewmodel.icon = image;
            horizontallayoutgroup.spacing = 0f;
            horizontallayoutgroup.childForceExpandWidth = true;
            horizontallayoutgroup.childForceExpandHeight = true;
            horizontallayoutgroup.padding = new RectOffset(0, 0, 0, 0);
            horizontallayoutgroup.childAlignment = TextAnchor.UpperLeft;
            horizontallayoutgroup.useGUILayout = true;
            // With both fits set to PreferredSize, the root takes the preferred size reported by
            // its layout group instead of keeping the sizeDelta written further down.
            contentsizefitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentsizefitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentsizefitter.useGUILayout = true;
            canvasgroup.alpha = 1f;
            // Turning off interactable and blocksRaycasts makes the row ignore pointer input, and
            // clicks pass through to whatever lies beneath it.
            canvasgroup.interactable = false;
            canvasgroup.blocksRaycasts = false;
            canvasgroup.ignoreParentGroups = false;
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0f, 0f);
            rectTransform.anchorMin = new Vector2(0f, 1f);
            rectTransform.offsetMax = new Vector2(886.8997f, 761.5f);
            rectTransform.offsetMin = new Vector2(731.1003f, -880.5f);
            rectTransform.sizeDelta = new Vector2(155.7994f, 1642f);
            rectTransform.anchoredPosition = new Vector2(809f, -59.5f);
            rectTransform.anchoredPosition3D = new Vector3(809f, -59.5f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            canvasrenderer.isMask = false;
            text.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            text.text = "xx";
            text.supportRichText = true;
            // resizeTextMinSize and resizeTextMaxSize only matter when best fit is on, so with it
            // off the price is drawn at fontSize 54. Wrap breaks long values onto new lines, and
            // Truncate drops lines that fall below the rect.
            text.resizeTextForBestFit = false;
            text.resizeTextMinSize = 10;
            text.resizeTextMaxSize = 40;
            text.alignment = TextAnchor.MiddleLeft;
            text.fontSize = 54;
            text.horizontalOverflow = HorizontalWrapMode.Wrap;
            text.verticalOverflow = VerticalWrapMode.Truncate;
            text.lineSpacing = 1f;
            text.fontStyle = FontStyle.Normal;
            text.maskable = true;
            text.useGUILayout = true;
            // The offsets here agree with the size and position that follow. offsetMin (0, -106)
            // and offsetMax (49.79939, 0) give sizeDelta = offsetMax - offsetMin = (49.79939,
            // 106). With a centred pivot, anchoredPosition = offsetMin + size * 0.5 = (24.8997,
            // -53).
            rectTransform0.pivot = new Vector2(0.5f, 0.5f);
            rectTransform0.anchorMax = new Vector2(0f, 1f);
            rectTransform0.anchorMin = new Vector2(0f, 1f);
            rectTransform0.offsetMax = new Vector2(49.79939f, 0f);
            rectTransform0.offsetMin = new Vector2(0f, -106f);
            rectTransform0.sizeDelta = new Vector2(49.79939f, 106f);
            rectTransform0.anchoredPosition = new Vector2(24.8997f, -53f);
            rectTransform0.anchoredPosition3D = new Vector3(24.8997f, -53f, 0f);
            rectTransform0.localScale = new Vector3(1f, 1f, 1f);
            canvasrenderer0.isMask = false;
            image.type = Image.Type.Simple;
            image.preserveAspect = false;
            image.fillCenter = true;
            image.fillMethod = Image.FillMethod.Radial360;
            image.fillAmount = 1f;
            image.fillClockwise = true;
            image.fillOrigin = 0;
            image.eventAlphaThreshold = 1f;
            image.maskable = true;
            image.useGUILayout = true;
            layoutelement.ignoreLayout = false;
            // In a LayoutElement, -1 means the value is not set, so only the preferred width and
            // height of 106 steer the layout group for the icon.
            layoutelement.minWidth = -1f;
            layoutelement.minHeight = -1f;
            layoutelement.preferredWidth = 106f;
            layoutelement.preferredHeight = 106f;
            layoutelement.flexibleWidth = -1f;
            layoutelement.flexibleHeight = -1f;
            layoutelement.useGUILayout = true;
            // The icon starts where the price ends. offsetMin x 49.79939 plus width 106 gives
            // offsetMax x 155.7994, which is the root's sizeDelta width, and the icon's centre is
            // 49.79939 + 53 = 102.7994.
            rectTransform1.pivot = new Vector2(0.5f, 0.5f);
            rectTransform1.anchorMax = new Vector2(0f, 1f);
            rectTransform1.anchorMin = new Vector2(0f, 1f);
            rectTransform1.offsetMax = new Vector2(155.7994f, 0f);
            rectTransform1.offsetMin = new Vector2(49.79939f, -106f);
            rectTransform1.sizeDelta = new Vector2(106f, 106f);
            rectTransform1.anchoredPosition = new Vector2(102.7994f, -53f);
            rectTransform1.anchoredPosition3D = new Vector3(102.7994f, -53f, 0f);
            rectTransform1.localScale = new Vector3(1f, 1f, 1f);
            // Called last, after price and icon are assigned and every component is configured, so
            // the view model's post-awake step sees the finished hierarchy.
            answerspentviewmodel.CallPostAwake();
        }
    }
}
