/*
 * Builds a tab button for a bank screen as a Unity UI object with a centred icon child.
 * BuildInitial creates the root object, and BuildHierarchy then fills it in, so it must run
 * second. The root gets a colour-tinting button, a sliced background image and a view model. The
 * view model holds the icon image and two sprites, one for the inactive tab and one for the active
 * tab.
 */
using TalriTec.Utils;
using Zallanex.Infrastructure;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
	public class GenClassBankTab : GenClassTextPrefab
	{
		public GenClassBankTab()
		{
		}

		/// <summary>
		/// Only creates the empty root; BuildHierarchy reads this.gameobject and depends on this
		/// having run first.
		/// </summary>
		public override void BuildInitial()
		{
			this.gameobject = new GameObject("bankTab");
		}

		public override void BuildHierarchy()
		{
			Button button = GameObjectUtils.GetOrSet<Button>(this.gameobject);
			BankTabViewModel viewModel = GameObjectUtils.GetOrSet<BankTabViewModel>(this.gameobject);
			CanvasRenderer canvasRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(this.gameobject);
			Image image = GameObjectUtils.GetOrSet<Image>(this.gameobject);
			RectTransform rectTransform = GameObjectUtils.GetOrSet<RectTransform>(this.gameobject);
			// Layer 5 is Unity's built-in UI layer. Parenting places the icon under the tab.
			GameObject gameObject = new GameObject("icon");
			gameObject.layer = 5;
			gameObject.transform.parent = this.gameobject.transform;
			CanvasRenderer iconRenderer = GameObjectUtils.GetOrSet<CanvasRenderer>(gameObject);
			Image iconImage = GameObjectUtils.GetOrSet<Image>(gameObject);
			RectTransform iconRect = GameObjectUtils.GetOrSet<RectTransform>(gameObject);
			// Only the root image is the tint target, so button state colours never tint the icon.
			button.targetGraphic = image;
			button.image = image;
			viewModel.m_icon = iconImage;
			button.transition = Selectable.Transition.ColorTint;
			// Unity multiplies each tint by colorMultiplier: normal 0.502 × 2 ≈ 1.0, so the
			// resting tab keeps its sprite colours, while pressed 0.345 × 2 ≈ 0.69 darkens it.
			button.colors = new ColorBlock
			{
				disabledColor = new Color(0.250980407f, 0.250980407f, 0.250980407f, 0.5019608f),
				highlightedColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.698039234f),
				normalColor = new Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
				pressedColor = new Color(0.345098048f, 0.345098048f, 0.345098048f, 0.698039234f),
				colorMultiplier = 2f
			};
			button.interactable = true;
			button.useGUILayout = true;
			viewModel.m_spriteNoActiveTab = this.GetSprite(MainGuiHdAtlas.ShopTab3SliceHd);
			viewModel.m_spriteActiveTab = this.GetSprite(MainGuiHdAtlas.ShopTabActive3SliceHd);
			canvasRenderer.isMask = false;
			// The tab starts with the inactive sprite until the view model swaps in
			// m_spriteActiveTab.
			image.sprite = this.GetSprite(MainGuiHdAtlas.ShopTab3SliceHd);
			// Sliced drawing uses the sprite borders, so the tab can stretch without distorting
			// its corners.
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
			// The pivot sits at the right edge's middle, so any later resize grows the tab
			// leftward.
			rectTransform.pivot = new Vector2(1f, 0.5f);
			rectTransform.anchorMax = new Vector2(0f, 0f);
			rectTransform.anchorMin = new Vector2(0f, 0f);
			rectTransform.offsetMax = new Vector2(0f, 0f);
			rectTransform.offsetMin = new Vector2(0f, 0f);
			rectTransform.sizeDelta = new Vector2(0f, 0f);
			rectTransform.anchoredPosition = new Vector2(0f, 0f);
			rectTransform.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			iconRenderer.isMask = false;
			iconImage.type = Image.Type.Simple;
			iconImage.preserveAspect = false;
			iconImage.fillCenter = true;
			iconImage.fillMethod = Image.FillMethod.Radial360;
			iconImage.fillAmount = 1f;
			iconImage.fillClockwise = true;
			iconImage.fillOrigin = 0;
			iconImage.eventAlphaThreshold = 1f;
			iconImage.maskable = true;
			iconImage.useGUILayout = true;
			iconRect.pivot = new Vector2(0.5f, 0.5f);
			iconRect.anchorMax = new Vector2(0.5f, 0.5f);
			iconRect.anchorMin = new Vector2(0.5f, 0.5f);
			// Offsets of ±72 around a centre anchor match the 144 × 144 sizeDelta.
			iconRect.offsetMax = new Vector2(72f, 72f);
			iconRect.offsetMin = new Vector2(-72f, -72f);
			iconRect.sizeDelta = new Vector2(144f, 144f);
			iconRect.anchoredPosition = new Vector2(0f, 0f);
			iconRect.anchoredPosition3D = new Vector3(0f, 0f, 0f);
			iconRect.localScale = new Vector3(1f, 1f, 1f);
			// Runs last, once m_icon and both sprites are assigned.
			viewModel.CallPostAwake();
		}
	}
}
