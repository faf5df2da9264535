/*
 * Builds one clothing-shop tab button in code. BuildInitial creates the root object, and
 * BuildHierarchy then gives it a background image, a button that tints that image, a tab view
 * model and a child icon image. The view model is handed the icon image and both the active and
 * inactive tab sprites before CallPostAwake runs at the very end. The root starts out showing the
 * inactive sprite.
 */
using System;


using UnityEngine;

using UnityEngine.UI;

using Application = UnityEngine.Application;


namespace Services.GUIGenClass.Prefabs
{
    public class GenClassShopClothTab : GenClassTextPrefab
    {
        public GenClassShopClothTab () : base()
        {
        }

        public override void BuildInitial()
        {
            // BuildHierarchy works on this field, so this must run before it.
            gameobject = new GameObject("ShopClothTab");
        }

        public override void BuildHierarchy()
        {
            var obj1CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(gameobject);
            var obj1Image = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(gameobject);
            var obj1Button = TalriTec.Utils.GameObjectUtils.GetOrSet<Button>(gameobject);
            // This view model receives the icon image and both tab sprites further down.
            var obj1ShopCloth2TabViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<ShopCloth2TabViewModel>(gameobject);
            var obj1RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(gameobject);

            var obj2 = new GameObject("icon");
            obj2.layer = 5;
            obj2.transform.parent =  gameobject.transform;
        
            var obj2CanvasRenderer = TalriTec.Utils.GameObjectUtils.GetOrSet<CanvasRenderer>(obj2);
            var obj2Image = TalriTec.Utils.GameObjectUtils.GetOrSet<Image>(obj2);
            var obj2RectTransform = TalriTec.Utils.GameObjectUtils.GetOrSet<RectTransform>(obj2);

            // State changes tint the root's own background image, not the child icon.
            obj1Button.targetGraphic = obj1Image;
            obj1Button.image = obj1Image;
            obj1ShopCloth2TabViewModel.m_icon = obj2Image;
            obj1CanvasRenderer.isMask = false;

            // The tab starts with the inactive sprite, the same one the view model gets as
            // m_spriteNoActiveTab.
            obj1Image.sprite = base.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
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

            obj1Button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
            // Unity multiplies each state colour by colorMultiplier. Normal grey 0.502 x 2 comes
            // to about full brightness and alpha, pressed 0.345 x 2 to about 0.69 and disabled
            // 0.251 x 2 to about 0.5.
            obj1Button.colors = new UnityEngine.UI.ColorBlock(){disabledColor = new Color(0.2509804f , 0.2509804f , 0.2509804f , 0.5019608f) , highlightedColor = new Color(0.5019608f , 0.5019608f , 0.5019608f , 0.6980392f) , normalColor = new Color(0.5019608f , 0.5019608f , 0.5019608f , 0.5019608f) , pressedColor = new Color(0.345098f , 0.345098f , 0.345098f , 0.6980392f) , colorMultiplier = 2.0f};
            obj1Button.interactable = true;
            obj1Button.useGUILayout = true;

            obj1ShopCloth2TabViewModel.m_spriteNoActiveTab = base.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabInactive3SliceHd);
            obj1ShopCloth2TabViewModel.m_spriteActiveTab = base.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopTabActive3SliceHd);
            obj1RectTransform.pivot = new Vector2(0.5f , 0.5f);
            // The tab is anchored to the parent's top-right corner, with its centre 79.65 left of
            // and 111.81 below that corner. Half the width is 85.95, so the right edge lies at
            // -79.65 + 85.95 = 6.3 units past the corner, which matches offsetMax.
            obj1RectTransform.anchorMax = new Vector2(1.0f , 1.0f);
            obj1RectTransform.anchorMin = new Vector2(1.0f , 1.0f);
            obj1RectTransform.offsetMax = new Vector2(6.299995f , -43.16f);
            obj1RectTransform.offsetMin = new Vector2(-165.6f , -180.46f);
            obj1RectTransform.sizeDelta = new Vector2(171.9f , 137.3f);
            obj1RectTransform.anchoredPosition = new Vector2(-79.65f , -111.81f);
            obj1RectTransform.anchoredPosition3D = new Vector3(-79.65f , -111.81f , 0.0f);
            obj1RectTransform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
        
            obj2CanvasRenderer.isMask = false;

            obj2Image.type = UnityEngine.UI.Image.Type.Simple;
            obj2Image.preserveAspect = false;
            obj2Image.fillCenter = true;
            obj2Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
            obj2Image.fillAmount = 1.0f;
            obj2Image.fillClockwise = true;
            obj2Image.fillOrigin = 0;
            obj2Image.eventAlphaThreshold = 1.0f;
            obj2Image.maskable = true;
            obj2Image.useGUILayout = true;

            // The icon is a 100x100 square centred in the tab.
            obj2RectTransform.pivot = new Vector2(0.5f , 0.5f);
            obj2RectTransform.anchorMax = new Vector2(0.5f , 0.5f);
            obj2RectTransform.anchorMin = new Vector2(0.5f , 0.5f);
            obj2RectTransform.offsetMax = new Vector2(50.0f , 50.0f);
            obj2RectTransform.offsetMin = new Vector2(-50.0f , -50.0f);
            obj2RectTransform.sizeDelta = new Vector2(100.0f , 100.0f);
            obj2RectTransform.anchoredPosition = new Vector2(0.0f , 0.0f);
            obj2RectTransform.anchoredPosition3D = new Vector3(0.0f , 0.0f , 0.0f);
            obj2RectTransform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
        
            // This call comes last, after m_icon, both sprites and the button have all been set.
            obj1ShopCloth2TabViewModel.CallPostAwake();
        }
    }
}
