/*
 * Builds a dialog divider as a prefab in code: a root object with a divider sprite, a
 * DividerDialogViewModel, a fixed rect and a hidden child text. BuildHierarchy works on the
 * gameobject field that BuildInitial sets, so BuildInitial must run first, and CallPostAwake is
 * called only once every component and the child exist.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;

namespace Services.GUIGenClass.Prefabs
{
    public class GenClassDialogDivider : GenClassTextPrefab
    {
        public GenClassDialogDivider()
            : base()
        {
        }

        public override void BuildInitial()
        {
            gameobject = new GameObject("dialogDivider");
        }

        /// <summary>
        /// Every component is fetched through GetOrSet on the root from BuildInitial, so gameobject
        /// must already be non-null here.
        /// </summary>
        public override void BuildHierarchy()
        {
            var canvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
            var image = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(gameobject);
            var dividerDialogViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<DividerDialogViewModel>(gameobject);
            var rectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);
            canvasRenderer.isMask = false;
            image.sprite = GetSprite(MainGuiHdAtlas.DialogBarDividerHd);
            image.type = Image.Type.Simple;
            image.preserveAspect = false;
            image.fillCenter = true;
            // Fill settings only take effect for Image.Type.Filled, so with the Simple type set
            // above they do not change how the sprite is drawn.
            image.fillMethod = Image.FillMethod.Radial360;
            image.fillAmount = 1f;
            image.fillClockwise = true;
            image.fillOrigin = 0;
            image.eventAlphaThreshold = 1f;
            image.maskable = true;
            image.useGUILayout = true;
            // The later assignments agree with the offsets: with centre anchors, x runs from 100.2
            // to 158.2 and y from -60 to 60, which gives the 58 by 120 sizeDelta and, with a 0.5
            // pivot, the anchoredPosition of (129.2, 0).
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.offsetMax = new Vector2(158.2f, 60f);
            rectTransform.offsetMin = new Vector2(100.2f, -60f);
            rectTransform.sizeDelta = new Vector2(58f, 120f);
            rectTransform.anchoredPosition = new Vector2(129.2f, 0f);
            rectTransform.anchoredPosition3D = new Vector3(129.2f, 0f, 0f);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);

            var digit = new GameObject("digit");
            digit.layer = 5;
            digit.transform.parent = gameobject.transform;
            var digitCanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(digit);
            var text = TalriTec.Utils.GameObjectUtils.GetOrSet<Text>(digit);
            var textRectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(digit);
            // The digit starts inactive, so only the sprite shows until other code turns the digit
            // on.
            digit.SetActive(false);
            digitCanvasRenderer.isMask = false;
            text.font = LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
            text.text = "50\n";
            text.supportRichText = true;
            // Best fit is off, so the min and max sizes are not used, and the font size of 52
            // applies even though the max is 40.
            text.resizeTextForBestFit = false;
            text.resizeTextMinSize = 10;
            text.resizeTextMaxSize = 40;
            text.alignment = TextAnchor.MiddleCenter;
            text.fontSize = 52;
            text.horizontalOverflow = HorizontalWrapMode.Overflow;
            text.verticalOverflow = VerticalWrapMode.Truncate;
            text.lineSpacing = 1f;
            text.fontStyle = FontStyle.Normal;
            text.maskable = true;
            text.useGUILayout = true;
            // With a bottom pivot at the parent's top centre, the box is 58 by 78.35 and matches
            // the divider's 58 width; its bottom edge sits 20 below the divider's top and its top
            // sits 58.35 above it.
            textRectTransform.pivot = new Vector2(0.5f, 0.0f);
            textRectTransform.anchorMax = new Vector2(0.5f, 1f);
            textRectTransform.anchorMin = new Vector2(0.5f, 1f);
            textRectTransform.offsetMax = new Vector2(29f, 58.35f);
            textRectTransform.offsetMin = new Vector2(-29f, -20f);
            textRectTransform.sizeDelta = new Vector2(58f, 78.35f);
            textRectTransform.anchoredPosition = new Vector2(0f, -20f);
            textRectTransform.anchoredPosition3D = new Vector3(0f, -20f, 0f);
            textRectTransform.localScale = new Vector3(1f, 1f, 1f);

            dividerDialogViewModel.CallPostAwake();
        }
    }
}
