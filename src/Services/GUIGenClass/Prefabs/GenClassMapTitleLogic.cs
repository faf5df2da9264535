/*
 * Builds a Unity UI title: a root with a sliced background, a content size fitter and a horizontal
 * layout group. It holds a shadowed Text child and a zero-width Panel with two overlapping 90 by
 * 90 icons. Only Text takes part in the layout. The Panel and both icons set ignoreLayout, so they
 * keep the fixed positions written here inside the root's wide left padding. BuildInitial assigns
 * the inherited gameobject field that BuildHierarchy builds on, so BuildInitial must come first.
 */
using System;
using Zallanex.Infrastructure;
using TalriTec.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassMapTitleLogic : GenClassTextPrefab {

        public GenClassMapTitleLogic()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("MapTitleLogic");
        }

        public override void BuildHierarchy()
        {
            var canvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
            var image = GameObjectUtils.GetOrSet<Image>(gameobject);
            var contentSizeFitter = GameObjectUtils.GetOrSet<ContentSizeFitter>(gameobject);
            var horizontalLayoutGroup = GameObjectUtils.GetOrSet<HorizontalLayoutGroup>(gameobject);
            var rectTransform = GameObjectUtils.GetOrSet<RectTransform>(gameobject);



            // Text is the root's first child and the only one the layout group sizes and
            // positions.
            var text = new GameObject("Text");
            text.layer = 5;
            text.transform.parent = gameobject.transform;
            var textCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(text);
            var text0 = GameObjectUtils.GetOrSet<Text>(text);
            var shadow = GameObjectUtils.GetOrSet<Shadow>(text);
            var textRectTransform = GameObjectUtils.GetOrSet<RectTransform>(text);


            // Panel is created after Text, so it is the root's second child and draws over Text.
            // The icons are parented to Panel rather than to the root.
            var panel = new GameObject("Panel");
            panel.layer = 5;
            panel.transform.parent = gameobject.transform;
            var panelCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(panel);
            var panelLayoutElement = GameObjectUtils.GetOrSet<LayoutElement>(panel);
            var panelRectTransform = GameObjectUtils.GetOrSet<RectTransform>(panel);


            var questIcon = new GameObject("QuestIcon");
            questIcon.layer = 5;
            questIcon.transform.parent = panel.transform;
            var questIconCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(questIcon);
            var questIconImage = GameObjectUtils.GetOrSet<Image>(questIcon);
            var questIconLayoutElement = GameObjectUtils.GetOrSet<LayoutElement>(questIcon);
            var questIconRectTransform = GameObjectUtils.GetOrSet<RectTransform>(questIcon);


            // DefaultIcon is added after QuestIcon under the same Panel, so it draws over
            // QuestIcon where they overlap. Both images are left enabled as built here.
            var defaultIcon = new GameObject("DefaultIcon");
            defaultIcon.layer = 5;
            defaultIcon.transform.parent = panel.transform;
            var defaultIconCanvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(defaultIcon);
            var defaultIconImage = GameObjectUtils.GetOrSet<Image>(defaultIcon);
            var defaultIconLayoutElement = GameObjectUtils.GetOrSet<LayoutElement>(defaultIcon);
            var defaultIconRectTransform = GameObjectUtils.GetOrSet<RectTransform>(defaultIcon);

            // Parameters

            canvasRenderer.isMask = false;

            image.sprite = GetSprite(MainGuiHdAtlas.LocationLabelIco3SliceHd);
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
            contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            contentSizeFitter.useGUILayout = true;
            horizontalLayoutGroup.spacing = 0f;
            horizontalLayoutGroup.childForceExpandWidth = true;
            horizontalLayoutGroup.childForceExpandHeight = true;
            // Width is 140 + 242.772 (text) + 34 = 416.772. The icons sit inside the 140 left
            // padding. The -2 top padding lets the content area reach 2 units above the top edge.
            horizontalLayoutGroup.padding = new RectOffset(140, 34, -2, 0);
            horizontalLayoutGroup.childAlignment = TextAnchor.MiddleLeft;
            horizontalLayoutGroup.useGUILayout = true;
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            // The offsets restate sizeDelta: 2868.386 - 2451.614 = 416.772 and 164.5 - 27.5 = 137.
            // Their midpoint, (2660, 96), is the anchoredPosition. The anchoredPosition3D that
            // follows adds a local z of 48, which the 2D values cannot carry.
            rectTransform.offsetMax = new Vector2(2868.386f, 164.5f);
            rectTransform.offsetMin = new Vector2(2451.614f, 27.5f);
            rectTransform.sizeDelta = new Vector2(416.772f, 137f);
            rectTransform.anchoredPosition = new Vector2(2660f, 96f);
            rectTransform.anchoredPosition3D = new Vector3(2660f, 96f, 48f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            textCanvasRenderer.isMask = false;

            text0.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            text0.text = "Вестибюль";
            text0.supportRichText = true;
            // Best fit is disabled, so this 10 to 40 range has no effect and size 52 is used.
            text0.resizeTextForBestFit = false;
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
            shadow.effectDistance = new Vector2(3f, -3f);
            shadow.useGraphicAlpha = true;
            shadow.useGUILayout = true;
            textRectTransform.pivot = new Vector2(0.5f, 0.5f);
            textRectTransform.anchorMax = new Vector2(0f, 1f);
            textRectTransform.anchorMin = new Vector2(0f, 1f);
            // The rect is anchored at the top-left, with its left edge at the 140 padding and a
            // width of 382.772 - 140 = 242.772. ((140 + 382.772) / 2, (1 - 136) / 2) = (261.386,
            // -67.5) is its anchoredPosition.
            textRectTransform.offsetMax = new Vector2(382.772f, 1f);
            textRectTransform.offsetMin = new Vector2(140f, -136f);
            textRectTransform.sizeDelta = new Vector2(242.772f, 137f);
            textRectTransform.anchoredPosition = new Vector2(261.386f, -67.5f);
            textRectTransform.anchoredPosition3D = new Vector3(261.386f, -67.5f, 0f);
            textRectTransform.localScale = new Vector3(1f, 1f, 1f);
            panelCanvasRenderer.isMask = false;

            // ignoreLayout stops the horizontal layout group from positioning or sizing the Panel.
            // The Panel therefore neither widens the root nor moves when the text changes. Each -1
            // leaves a size hint unset, and the hints go unused in any case.
            panelLayoutElement.ignoreLayout = true;
            panelLayoutElement.minWidth = -1f;
            panelLayoutElement.minHeight = -1f;
            panelLayoutElement.preferredWidth = -1f;
            panelLayoutElement.preferredHeight = -1f;
            panelLayoutElement.flexibleWidth = -1f;
            panelLayoutElement.flexibleHeight = -1f;
            panelLayoutElement.useGUILayout = true;
            panelRectTransform.pivot = new Vector2(0.5f, 0.5f);
            panelRectTransform.anchorMax = new Vector2(0f, 1f);
            panelRectTransform.anchorMin = new Vector2(0f, 1f);
            // Equal x offsets give zero width at x 65.5 from the root's left edge. In y the rect
            // runs from 0.5 to -136.5: 137 high, centred at -68. Children anchored at its top-left
            // therefore centre on x 65.5.
            panelRectTransform.offsetMax = new Vector2(65.5f, 0.5f);
            panelRectTransform.offsetMin = new Vector2(65.5f, -136.5f);
            panelRectTransform.sizeDelta = new Vector2(0f, 137f);
            panelRectTransform.anchoredPosition = new Vector2(65.5f, -68f);
            panelRectTransform.anchoredPosition3D = new Vector3(65.5f, -68f, 0f);
            panelRectTransform.localScale = new Vector3(1f, 1f, 1f);
            questIconCanvasRenderer.isMask = false;

            // The icons come from MainGuiAtlas, unlike the background, which comes from
            // MainGuiHdAtlas.
            questIconImage.sprite = GetSprite(MainGuiAtlas.LocationIcoQuest);
            // Simple scales the whole sprite into the 90 by 90 rect, and the fill settings below
            // have no effect.
            questIconImage.type = Image.Type.Simple;
            questIconImage.preserveAspect = false;
            questIconImage.fillCenter = true;
            questIconImage.fillMethod = Image.FillMethod.Radial360;
            questIconImage.fillAmount = 1f;
            questIconImage.fillClockwise = true;
            questIconImage.fillOrigin = 0;
            questIconImage.eventAlphaThreshold = 1f;
            questIconImage.maskable = true;
            questIconImage.useGUILayout = true;
            // The icon is ignored by layout too. A LayoutElement only matters to a parent layout
            // group, and Panel has none.
            questIconLayoutElement.ignoreLayout = true;
            questIconLayoutElement.minWidth = -1f;
            questIconLayoutElement.minHeight = -1f;
            questIconLayoutElement.preferredWidth = -1f;
            questIconLayoutElement.preferredHeight = -1f;
            questIconLayoutElement.flexibleWidth = -1f;
            questIconLayoutElement.flexibleHeight = -1f;
            questIconLayoutElement.useGUILayout = true;
            questIconRectTransform.pivot = new Vector2(0.5f, 0.5f);
            questIconRectTransform.anchorMax = new Vector2(0f, 1f);
            questIconRectTransform.anchorMin = new Vector2(0f, 1f);
            // A 90 by 90 box centred on the Panel's x spans 20.5 to 110.5 from the root's left
            // edge, inside the 140 padding. Its centre lies 64.6 below the Panel's top.
            questIconRectTransform.offsetMax = new Vector2(45f, -19.6f);
            questIconRectTransform.offsetMin = new Vector2(-45f, -109.6f);
            questIconRectTransform.sizeDelta = new Vector2(90f, 90f);
            questIconRectTransform.anchoredPosition = new Vector2(0f, -64.6f);
            questIconRectTransform.anchoredPosition3D = new Vector3(0f, -64.6f, 0f);
            questIconRectTransform.localScale = new Vector3(1f, 1f, 1f);
            defaultIconCanvasRenderer.isMask = false;

            defaultIconImage.sprite = GetSprite(MainGuiAtlas.LocationIcoWork);
            defaultIconImage.type = Image.Type.Simple;
            defaultIconImage.preserveAspect = false;
            defaultIconImage.fillCenter = true;
            defaultIconImage.fillMethod = Image.FillMethod.Radial360;
            defaultIconImage.fillAmount = 1f;
            defaultIconImage.fillClockwise = true;
            defaultIconImage.fillOrigin = 0;
            defaultIconImage.eventAlphaThreshold = 1f;
            defaultIconImage.maskable = true;
            defaultIconImage.useGUILayout = true;
            defaultIconLayoutElement.ignoreLayout = true;
            defaultIconLayoutElement.minWidth = -1f;
            defaultIconLayoutElement.minHeight = -1f;
            defaultIconLayoutElement.preferredWidth = -1f;
            defaultIconLayoutElement.preferredHeight = -1f;
            defaultIconLayoutElement.flexibleWidth = -1f;
            defaultIconLayoutElement.flexibleHeight = -1f;
            defaultIconLayoutElement.useGUILayout = true;
            defaultIconRectTransform.pivot = new Vector2(0.5f, 0.5f);
            defaultIconRectTransform.anchorMax = new Vector2(0f, 1f);
            defaultIconRectTransform.anchorMin = new Vector2(0f, 1f);
            // This matches QuestIcon's rect up to float rounding (-19.59985 vs -19.6). The two
            // icons overlap exactly, and only the draw order separates them.
            defaultIconRectTransform.offsetMax = new Vector2(45f, -19.59985f);
            defaultIconRectTransform.offsetMin = new Vector2(-45f, -109.5999f);
            defaultIconRectTransform.sizeDelta = new Vector2(90f, 90f);
            defaultIconRectTransform.anchoredPosition = new Vector2(0f, -64.59985f);
            defaultIconRectTransform.anchoredPosition3D = new Vector3(0f, -64.59985f, 0f);
            defaultIconRectTransform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
