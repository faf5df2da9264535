/*
 * Builds a Unity UI label: a root GameObject with a sliced background image, a content size fitter
 * and a horizontal layout group, plus one shadowed Text child. BuildInitial creates the root and
 * stores it in the inherited gameobject field. BuildHierarchy then reads that field, so it must
 * run after BuildInitial. The fitter and the layout group make the background's width follow the
 * text's preferred width plus padding.
 */
using System;
using Zallanex.Infrastructure;
using TalriTec.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassMapTitleClear : GenClassTextPrefab {

        public GenClassMapTitleClear()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("MapTitleClear");
        }

        public override void BuildHierarchy()
        {
            var canvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
            var image = GameObjectUtils.GetOrSet<Image>(gameobject);
            var contentSizeFitter = GameObjectUtils.GetOrSet<ContentSizeFitter>(gameobject);
            var horizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup>(gameobject);
            var rectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);



            var text = new GameObject("Text");
            // Layer 5 is Unity's built-in UI layer. Assigning transform.parent makes Text the
            // root's only child, which the layout group sizes and positions.
            text.layer = 5;
            text.transform.parent = gameobject.transform;
            var textCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(text);
            var text0 = GameObjectUtils.GetOrSet<Text>(text);
            var shadow = GameObjectUtils.GetOrSet<Shadow>(text);
            var textRectTransform = GameObjectUtils.GetOrSet<RectTransform>(text);

            // Parameters

            canvasRenderer.isMask = false;

            image.sprite = GetSprite(MainGuiHdAtlas.LocationLabel3SliceHd);
            // Sliced keeps the sprite's borders unscaled and stretches its centre. The fill
            // settings that follow act only on Image.Type.Filled and have no effect here.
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
            // PreferredSize recomputes the root's width from the layout group's preferred width,
            // so the label widens with its text. Unconstrained leaves the height at the 99 set
            // below.
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            contentSizeFitter.useGUILayout = true;
            horizontalLayoutGroup.spacing = 0f;
            horizontalLayoutGroup.childForceExpandWidth = true;
            horizontalLayoutGroup.childForceExpandHeight = true;
            // Left and right padding of 30 around the 538.4559 text width give the root's 598.4559
            // width. The negative top padding lets the content area reach 12 units above the
            // root's top edge.
            horizontalLayoutGroup.padding = new RectOffset(30, 30, -12, 0);
            horizontalLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            horizontalLayoutGroup.useGUILayout = true;
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            // Offsets, sizeDelta and anchoredPosition restate one rect. 509.128 + 89.32797 =
            // 598.456 wide and 473.9 - 374.9 = 99 high, with centre (209.9, 424.4), because the
            // anchors coincide and the pivot is centred. Later writes win, so change all of them
            // together.
            rectTransform.offsetMax = new Vector2(509.128f, 473.9f);
            rectTransform.offsetMin = new Vector2(-89.32797f, 374.9f);
            rectTransform.sizeDelta = new Vector2(598.4559f, 99f);
            rectTransform.anchoredPosition = new Vector2(209.9f, 424.4f);
            rectTransform.anchoredPosition3D = new Vector3(209.9f, 424.4f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            textCanvasRenderer.isMask = false;

            text0.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            text0.text = "Вестибюль нормальный";
            text0.supportRichText = true;
            text0.resizeTextForBestFit = false;
            // Best fit is off, so this 10 to 40 range is unused and fontSize 52 applies. Both
            // overflow modes stop the string from wrapping or being clipped.
            text0.resizeTextMinSize = 10;
            text0.resizeTextMaxSize = 40;
            text0.alignment = TextAnchor.MiddleCenter;
            text0.fontSize = 52;
            text0.horizontalOverflow = HorizontalWrapMode.Overflow;
            text0.verticalOverflow = VerticalWrapMode.Overflow;
            text0.lineSpacing = 1f;
            text0.fontStyle = FontStyle.Normal;
            text0.maskable = true;
            text0.useGUILayout = true;
            shadow.effectColor = new Color(0.05882353f, 0.1215686f, 0.2196078f, 1f);
            // An offset of (3, -3) casts the shadow right and down. useGraphicAlpha scales the
            // shadow's alpha by the text's alpha.
            shadow.effectDistance = new Vector2(3f, -3f);
            shadow.useGraphicAlpha = true;
            shadow.useGUILayout = true;
            textRectTransform.pivot = new Vector2(0.5f, 0.5f);
            textRectTransform.anchorMax = new Vector2(0f, 1f);
            textRectTransform.anchorMin = new Vector2(0f, 1f);
            textRectTransform.offsetMax = new Vector2(568.4559f, 6f);
            // The rect is anchored at the root's top-left, and its x starts at the 30 padding.
            // ((30 + 568.4559) / 2, (6 - 93) / 2) = (299.228, -43.5) is its anchoredPosition.
            textRectTransform.offsetMin = new Vector2(30f, -93f);
            textRectTransform.sizeDelta = new Vector2(538.4559f, 99f);
            textRectTransform.anchoredPosition = new Vector2(299.228f, -43.5f);
            textRectTransform.anchoredPosition3D = new Vector3(299.228f, -43.5f, 0f);
            textRectTransform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
