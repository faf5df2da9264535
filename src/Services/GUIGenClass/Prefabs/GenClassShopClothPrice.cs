/*
 * Builds a shop price label in code. BuildInitial creates the root object, and BuildHierarchy then
 * works on that root. BuildHierarchy gives the root a background image and adds a child text
 * object that shows the price with a drop shadow. Every size, position and style is a fixed value
 * written here.
 */
using System;


using UnityEngine;

using UnityEngine.UI;

using Application = UnityEngine.Application;


namespace Services.GUIGenClass.Prefabs
{
    public class GenClassShopClothPrice : GenClassTextPrefab
    {
        public GenClassShopClothPrice () : base()
        {
        }

        public override void BuildInitial()
        {
            // BuildHierarchy reads this field, so this must run before it.
            gameobject = new GameObject("ShopClothPrice");
        }

        public override void BuildHierarchy()
        {
            // The CanvasRenderer and Image on the root draw the price background; no sprite is
            // assigned to it here.
            var obj1CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
            var obj1Image = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(gameobject);
            var obj1RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);

            // Layer 5 is Unity's default UI layer. Parenting the child to the root transform makes
            // the text follow the root's position and scale.
            var obj2 = new GameObject("value");
            obj2.layer = 5;
            obj2.transform.parent =  gameobject.transform;
        
            var obj2CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(obj2);
            var obj2Text = TalriTec.Utils.GameObjectUtils.GetOrSet<Text>(obj2);
            var obj2Shadow = TalriTec.Utils.GameObjectUtils.GetOrSet<Shadow>(obj2);
            var obj2RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(obj2);

            obj1CanvasRenderer.isMask = false;

            obj1Image.type = UnityEngine.UI.Image.Type.Simple;
            obj1Image.preserveAspect = false;
            obj1Image.fillCenter = true;
            obj1Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
            obj1Image.fillAmount = 1.0f;
            obj1Image.fillClockwise = true;
            obj1Image.fillOrigin = 0;
            obj1Image.eventAlphaThreshold = 1.0f;
            obj1Image.maskable = true;
            obj1Image.useGUILayout = true;

            // With pivot and anchors at the centre, the offsets equal anchoredPosition minus and
            // plus half of the 100x100 size. For example 48.88 - 50 = -1.12 and -143.58 - 50 =
            // -193.58, so the later sizeDelta and anchoredPosition writes keep the same rectangle.
            obj1RectTransform.pivot = new Vector2(0.5f , 0.5f);
            obj1RectTransform.anchorMax = new Vector2(0.5f , 0.5f);
            obj1RectTransform.anchorMin = new Vector2(0.5f , 0.5f);
            obj1RectTransform.offsetMax = new Vector2(98.88f , -93.58f);
            obj1RectTransform.offsetMin = new Vector2(-1.119999f , -193.58f);
            obj1RectTransform.sizeDelta = new Vector2(100.0f , 100.0f);
            obj1RectTransform.anchoredPosition = new Vector2(48.88f , -143.58f);
            obj1RectTransform.anchoredPosition3D = new Vector3(48.88f , -143.58f , 0.0f);
            obj1RectTransform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
        
            obj2CanvasRenderer.isMask = false;

            obj2Text.font = base.LoadAsset<Font>("fonts/Ubuntu-B");
            // The label shows this text as built.
            obj2Text.text = "100";
            obj2Text.supportRichText = true;
            obj2Text.resizeTextForBestFit = false;
            obj2Text.resizeTextMinSize = 10;
            obj2Text.resizeTextMaxSize = 40;
            obj2Text.alignment = UnityEngine.TextAnchor.MiddleCenter;
            obj2Text.fontSize = 44;
            obj2Text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
            obj2Text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
            obj2Text.lineSpacing = 1.0f;
            obj2Text.fontStyle = UnityEngine.FontStyle.Normal;
            obj2Text.maskable = true;
            obj2Text.useGUILayout = true;

            // The shadow is half-transparent black, drawn 2 units right of and 2 units below the
            // glyphs.
            obj2Shadow.effectColor = new Color(0.0f , 0.0f , 0.0f , 0.5f);
            obj2Shadow.effectDistance = new Vector2(2.0f , -2.0f);
            obj2Shadow.useGraphicAlpha = true;
            obj2Shadow.useGUILayout = true;

            obj2RectTransform.pivot = new Vector2(0.5f , 0.5f);
            obj2RectTransform.anchorMax = new Vector2(0.5f , 0.5f);
            obj2RectTransform.anchorMin = new Vector2(0.5f , 0.5f);
            // The text box is 100x100, spanning -150.81 to -50.81 around a centre 100.81 left of
            // the root's centre. The root spans -50 to 50, so the text sits just left of the
            // background, 0.81 units from its edge, not over it.
            obj2RectTransform.offsetMax = new Vector2(-50.81f , 50.0f);
            obj2RectTransform.offsetMin = new Vector2(-150.81f , -50.0f);
            obj2RectTransform.sizeDelta = new Vector2(100.0f , 100.0f);
            obj2RectTransform.anchoredPosition = new Vector2(-100.81f , 0.0f);
            obj2RectTransform.anchoredPosition3D = new Vector3(-100.81f , 0.0f , 0.0f);
            obj2RectTransform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
        }
    }
}
