/*
 * Builds a text viewer window entirely in code and hands the parts to a TextViewer component.
 * BuildInitial creates only the empty root object in the inherited gameobject field, and
 * BuildHierarchy must run after it because every child it makes hangs off that root.
 * BuildHierarchy creates each object before its children, collects components through
 * GameObjectUtils.GetOrSet, and passes the button, title text, window, content and web view to the
 * TextViewer. It then sets layout, sprites, font and web view options and calls CallPostAwake
 * last. The tree is root, then content, then window, which holds windowFrame, windowContent
 * (titlePanel, titleText) and closeButtonBack (closeButton); UniWebViewObject sits beside content
 * under the root.
 */
using System;
using TalriTec.Utils;
using Zallanex.Infrastructure;

using UnityEngine;
using UnityEngine.UI;

namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// Prefab builder that overrides the two build steps of GenClassTextPrefab; sprites come from
	/// GetSprite and the font from LoadAsset, both called without a qualifier.
	/// </summary>
	public class GenClassTextViewer : GenClassTextPrefab
	{
		
		/// <summary>
		/// First build step: it only creates the root, with no layer, parent or components.
		/// </summary>
		public override void BuildInitial()
		{
			// BuildHierarchy reads this field for every parent link and for the TextViewer and
			// RectTransform on the root, so it must be set before that method runs.
			gameobject = new GameObject("textViewer");

		}
		
		/// <summary>
		/// Second build step: it assumes BuildInitial has already filled gameobject.
		/// </summary>
		public override void BuildHierarchy()
		{
			// Two components go on the root itself: the viewer script that later receives the
			// child references, and the RectTransform sized further down.
			TextViewer textViewer	= GameObjectUtils.GetOrSet<TextViewer>(gameobject);
			RectTransform rectTransform_gameobject	= GameObjectUtils.GetOrSet<RectTransform>(gameobject);

			// Create GameObject content
			GameObject content	= new GameObject("content");
			// Layer 5 is Unity's built-in UI layer; every UI child here gets it, while
			// UniWebViewObject below stays on layer 0.
			content.layer	= 5;

			// Setting transform.parent keeps the world position. The local RectTransform values
			// assigned later decide the final layout, so the order of those later assignments
			// matters more than this one.
			content.transform.parent	= gameobject.transform;

			RectTransform rectTransform_content	= GameObjectUtils.GetOrSet<RectTransform>(content);

			// Create GameObject window
			GameObject window	= new GameObject("window");
			window.layer	= 5;

			window.transform.parent	= content.transform;

			CanvasRenderer canvasRenderer_window	= GameObjectUtils.GetOrSet<CanvasRenderer>(window);

			Image image_window	= GameObjectUtils.GetOrSet<Image>(window);

			RectTransform rectTransform_window	= GameObjectUtils.GetOrSet<RectTransform>(window);

			// Create GameObject windowFrame
			GameObject windowFrame	= new GameObject("windowFrame");
			windowFrame.layer	= 5;

			windowFrame.transform.parent	= window.transform;

			CanvasRenderer canvasRenderer_windowFrame	= GameObjectUtils.GetOrSet<CanvasRenderer>(windowFrame);

			Image image_windowFrame	= GameObjectUtils.GetOrSet<Image>(windowFrame);

			RectTransform rectTransform_windowFrame	= GameObjectUtils.GetOrSet<RectTransform>(windowFrame);

			// Create GameObject windowContent
			GameObject windowContent	= new GameObject("windowContent");
			windowContent.layer	= 5;

			// windowContent is created after windowFrame under the same parent. Later siblings
			// draw on top, so the frame is drawn behind the content, and closeButtonBack, made
			// later still, is drawn over both.
			windowContent.transform.parent	= window.transform;

			CanvasRenderer canvasRenderer_windowContent	= GameObjectUtils.GetOrSet<CanvasRenderer>(windowContent);

			VerticalLayoutGroup verticalLayoutGroup_windowContent	= GameObjectUtils.GetOrSet<VerticalLayoutGroup>(windowContent);

			RectTransform rectTransform_windowContent	= GameObjectUtils.GetOrSet<RectTransform>(windowContent);

			// Create GameObject titlePanel
			GameObject titlePanel	= new GameObject("titlePanel");
			titlePanel.layer	= 5;

			titlePanel.transform.parent	= windowContent.transform;

			CanvasRenderer canvasRenderer_titlePanel	= GameObjectUtils.GetOrSet<CanvasRenderer>(titlePanel);

			Image image_titlePanel	= GameObjectUtils.GetOrSet<Image>(titlePanel);

			LayoutElement layoutElement_titlePanel	= GameObjectUtils.GetOrSet<LayoutElement>(titlePanel);

			RectTransform rectTransform_titlePanel	= GameObjectUtils.GetOrSet<RectTransform>(titlePanel);

			// Create GameObject titleText
			GameObject titleText	= new GameObject("titleText");
			titleText.layer	= 5;

			titleText.transform.parent	= titlePanel.transform;

			CanvasRenderer canvasRenderer_titleText	= GameObjectUtils.GetOrSet<CanvasRenderer>(titleText);

			Text text_titleText	= GameObjectUtils.GetOrSet<Text>(titleText);

			RectTransform rectTransform_titleText	= GameObjectUtils.GetOrSet<RectTransform>(titleText);

			// Create GameObject closeButtonBack
			GameObject closeButtonBack	= new GameObject("closeButtonBack");
			closeButtonBack.layer	= 5;

			// The close button rim hangs off window, not windowContent, so the vertical layout
			// group does not position it.
			closeButtonBack.transform.parent	= window.transform;

			CanvasRenderer canvasRenderer_closeButtonBack	= GameObjectUtils.GetOrSet<CanvasRenderer>(closeButtonBack);

			Image image_closeButtonBack	= GameObjectUtils.GetOrSet<Image>(closeButtonBack);

			RectTransform rectTransform_closeButtonBack	= GameObjectUtils.GetOrSet<RectTransform>(closeButtonBack);

			// Create GameObject closeButton
			GameObject closeButton	= new GameObject("closeButton");
			closeButton.layer	= 5;

			closeButton.transform.parent	= closeButtonBack.transform;

			CanvasRenderer canvasRenderer_closeButton	= GameObjectUtils.GetOrSet<CanvasRenderer>(closeButton);

			Image image_closeButton	= GameObjectUtils.GetOrSet<Image>(closeButton);

			Button button_closeButton	= GameObjectUtils.GetOrSet<Button>(closeButton);

			RectTransform rectTransform_closeButton	= GameObjectUtils.GetOrSet<RectTransform>(closeButton);

			// Create GameObject UniWebViewObject
			GameObject UniWebViewObject	= new GameObject("UniWebViewObject");
			// Layer 0 with a plain Transform: this object is not laid out by the UI system.
			UniWebViewObject.layer	= 0;

			// It is a child of the root, not of content, so hiding content below does not
			// deactivate it.
			UniWebViewObject.transform.parent	= gameobject.transform;

			UniWebView uniWebView	= GameObjectUtils.GetOrSet<UniWebView>(UniWebViewObject);

			// Every GameObject already has a Transform, so this call only fetches it for the
			// position set near the end.
			Transform transform_UniWebViewObject	= GameObjectUtils.GetOrSet<Transform>(UniWebViewObject);

			// TextViewer textViewer
			textViewer.closeButton	= button_closeButton;
			// The viewer receives its child references here. From this point on, the fields of
			// those components are changed through the viewer's references, so the setup order
			// below does not affect what the viewer holds.
			textViewer.m_title	= text_titleText;
			textViewer.m_webView	= uniWebView;


			// Both properties point the button's colour tint at the close icon itself, not at its
			// rim.
			button_closeButton.targetGraphic	= image_closeButton;
			button_closeButton.image	= image_closeButton;


			textViewer.m_window	= window;
			textViewer.content	= content;
			// The viewer's two flags are set explicitly to false.
			textViewer.isModal	= false;
			textViewer.dontShowSmartphoneWhenClosed	= false;

			// RectTransform rectTransform_gameobject
			rectTransform_gameobject.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_gameobject.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_gameobject.anchorMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.offsetMax	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.offsetMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.sizeDelta	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_gameobject.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			// Everything under content, including the window and close button, starts hidden.
			// Components on those children do not get Awake until content is activated.
			content.SetActive( false );

			// RectTransform rectTransform_content
			rectTransform_content.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_content.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_content.anchorMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_content.offsetMax	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_content.offsetMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_content.sizeDelta	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_content.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_content.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_content.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_window.isMask	= false;

			// The window uses a Sliced image with fillCenter on, so the middle of the 9-slice
			// sprite is drawn. The fill* settings below only matter for Filled images and do not
			// change a Sliced or Simple one.
			image_window.sprite	= GetSprite(MainGuiHdAtlas.ShopWindowBack9SliceHd);
			image_window.type	= Image.Type.Sliced;
			image_window.preserveAspect	= false;
			image_window.fillCenter	= true;
			image_window.fillMethod	= Image.FillMethod.Radial360;
			image_window.fillAmount	= 1.000000E+00F;
			image_window.fillClockwise	= true;
			image_window.fillOrigin	= 0;
			// In Unity, eventAlphaThreshold of 1 means a minimum alpha of 0 for raycasts, so the
			// whole rect of this image takes clicks, transparent pixels included. The other images
			// use the same setting.
			image_window.eventAlphaThreshold	= 1.000000E+00F;
			image_window.maskable	= true;
			image_window.useGUILayout	= true;

			// RectTransform rectTransform_window
			rectTransform_window.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_window.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_window.anchorMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			// Stretched window inset 140 from the left, right and bottom edges and 200 from the
			// top. Example: sizeDelta = offsetMax - offsetMin = (-140-140, -200-140) = (-280,
			// -340), and anchoredPosition = average of the offsets = (0, (140-200)/2) = (0, -30),
			// which matches the next lines.
			rectTransform_window.offsetMax	= new Vector2(-1.400000E+02F, -2.000000E+02F);
			rectTransform_window.offsetMin	= new Vector2(1.400000E+02F, 1.400000E+02F);
			rectTransform_window.sizeDelta	= new Vector2(-2.800000E+02F, -3.400000E+02F);
			rectTransform_window.anchoredPosition	= new Vector2(0.000000E+00F, -3.000000E+01F);
			rectTransform_window.anchoredPosition3D	= new Vector3(0.000000E+00F, -3.000000E+01F, 0.000000E+00F);
			rectTransform_window.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_windowFrame.isMask	= false;

			image_windowFrame.sprite	= GetSprite(MainGuiHdAtlas.ShopClothFrame9SliceHd);
			image_windowFrame.type	= Image.Type.Sliced;
			image_windowFrame.preserveAspect	= false;
			image_windowFrame.fillCenter	= true;
			image_windowFrame.fillMethod	= Image.FillMethod.Radial360;
			image_windowFrame.fillAmount	= 1.000000E+00F;
			image_windowFrame.fillClockwise	= true;
			image_windowFrame.fillOrigin	= 0;
			image_windowFrame.eventAlphaThreshold	= 1.000000E+00F;
			image_windowFrame.maskable	= true;
			image_windowFrame.useGUILayout	= true;

			// RectTransform rectTransform_windowFrame
			rectTransform_windowFrame.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_windowFrame.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_windowFrame.anchorMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			// The frame reaches 20 units past the window on every side: offsets of -20 and +20
			// give sizeDelta (40, 40), centred with anchoredPosition (0, 0).
			rectTransform_windowFrame.offsetMax	= new Vector2(2.000000E+01F, 2.000000E+01F);
			rectTransform_windowFrame.offsetMin	= new Vector2(-2.000000E+01F, -2.000000E+01F);
			rectTransform_windowFrame.sizeDelta	= new Vector2(4.000000E+01F, 4.000000E+01F);
			rectTransform_windowFrame.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowFrame.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_windowFrame.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_windowContent.isMask	= false;
			// Children are stacked top to bottom with 10 units between them. Widths are forced to
			// fill the row, while heights come from each child's LayoutElement.
			verticalLayoutGroup_windowContent.spacing	= 1.000000E+01F;
			verticalLayoutGroup_windowContent.childForceExpandWidth	= true;
			verticalLayoutGroup_windowContent.childForceExpandHeight	= false;
			// RectOffset order is left, right, top, bottom, so the bottom padding is 20 and the
			// other three are 10.
			verticalLayoutGroup_windowContent.padding	= new RectOffset(10, 10, 10, 20);
			verticalLayoutGroup_windowContent.childAlignment	= TextAnchor.UpperLeft;
			verticalLayoutGroup_windowContent.useGUILayout	= true;

			// RectTransform rectTransform_windowContent
			rectTransform_windowContent.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_windowContent.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_windowContent.anchorMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.offsetMax	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.offsetMin	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.sizeDelta	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_windowContent.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_titlePanel.isMask	= false;

			image_titlePanel.sprite	= GetSprite(MainGuiHdAtlas.ProfileTopPlaqueHockey3SliceHd);
			image_titlePanel.type	= Image.Type.Sliced;
			image_titlePanel.preserveAspect	= false;
			image_titlePanel.fillCenter	= true;
			image_titlePanel.fillMethod	= Image.FillMethod.Radial360;
			image_titlePanel.fillAmount	= 1.000000E+00F;
			image_titlePanel.fillClockwise	= true;
			image_titlePanel.fillOrigin	= 0;
			image_titlePanel.eventAlphaThreshold	= 1.000000E+00F;
			image_titlePanel.maskable	= true;
			image_titlePanel.useGUILayout	= true;
			// A value of -1 leaves that LayoutElement property unset. Only the minimum and
			// preferred heights of 140 apply, and the width comes from the group's forced expand.
			layoutElement_titlePanel.ignoreLayout	= false;
			layoutElement_titlePanel.minWidth	= -1.000000E+00F;
			layoutElement_titlePanel.minHeight	= 1.400000E+02F;
			layoutElement_titlePanel.preferredWidth	= -1.000000E+00F;
			layoutElement_titlePanel.preferredHeight	= 1.400000E+02F;
			layoutElement_titlePanel.flexibleWidth	= -1.000000E+00F;
			layoutElement_titlePanel.flexibleHeight	= -1.000000E+00F;
			layoutElement_titlePanel.useGUILayout	= true;

			// RectTransform rectTransform_titlePanel
			rectTransform_titlePanel.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			// The layout group drives this child's position and size, so the rect below is
			// replaced at the next layout pass. The numbers still agree with one another: width
			// 2676.176 - 10 = 2666.176, height -10 - (-150) = 140, and centre ((10 + 2676.176) /
			// 2, (-150 - 10) / 2) = (1343.088, -80).
			rectTransform_titlePanel.anchorMax	= new Vector2(0.000000E+00F, 1.000000E+00F);
			rectTransform_titlePanel.anchorMin	= new Vector2(0.000000E+00F, 1.000000E+00F);
			rectTransform_titlePanel.offsetMax	= new Vector2(2.676176E+03F, -1.000000E+01F);
			rectTransform_titlePanel.offsetMin	= new Vector2(1.000000E+01F, -1.500000E+02F);
			rectTransform_titlePanel.sizeDelta	= new Vector2(2.666176E+03F, 1.400000E+02F);
			rectTransform_titlePanel.anchoredPosition	= new Vector2(1.343088E+03F, -8.000000E+01F);
			rectTransform_titlePanel.anchoredPosition3D	= new Vector3(1.343088E+03F, -8.000000E+01F, 0.000000E+00F);
			rectTransform_titlePanel.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_titleText.isMask	= false;

			//Load asset for Font
			text_titleText.font	= LoadAsset<Font>("fonts/ttf/officinasanswincttbold");
			text_titleText.text	= "Загловок";
			text_titleText.supportRichText	= true;
			// Best fit is off, so the 10 to 40 size range below is not used and the text renders
			// at fontSize 64.
			text_titleText.resizeTextForBestFit	= false;
			text_titleText.resizeTextMinSize	= 10;
			text_titleText.resizeTextMaxSize	= 40;
			text_titleText.alignment	= TextAnchor.MiddleCenter;
			text_titleText.fontSize	= 64;
			// Both directions overflow, so the 64-point title is not wrapped or cut off by its
			// small 130 by 30 centred rect.
			text_titleText.horizontalOverflow	= HorizontalWrapMode.Overflow;
			text_titleText.verticalOverflow	= VerticalWrapMode.Overflow;
			text_titleText.lineSpacing	= 1.000000E+00F;
			text_titleText.fontStyle	= FontStyle.Normal;
			text_titleText.maskable	= true;
			text_titleText.useGUILayout	= true;

			// RectTransform rectTransform_titleText
			rectTransform_titleText.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_titleText.anchorMax	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_titleText.anchorMin	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_titleText.offsetMax	= new Vector2(6.500000E+01F, 1.500000E+01F);
			rectTransform_titleText.offsetMin	= new Vector2(-6.500000E+01F, -1.500000E+01F);
			rectTransform_titleText.sizeDelta	= new Vector2(1.300000E+02F, 3.000000E+01F);
			rectTransform_titleText.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_titleText.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_titleText.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_closeButtonBack.isMask	= false;

			image_closeButtonBack.sprite	= GetSprite(MainGuiHdAtlas.ShopWindowBtnRimHd);
			image_closeButtonBack.type	= Image.Type.Simple;
			image_closeButtonBack.preserveAspect	= false;
			image_closeButtonBack.fillCenter	= true;
			image_closeButtonBack.fillMethod	= Image.FillMethod.Radial360;
			image_closeButtonBack.fillAmount	= 1.000000E+00F;
			image_closeButtonBack.fillClockwise	= true;
			image_closeButtonBack.fillOrigin	= 0;
			image_closeButtonBack.eventAlphaThreshold	= 1.000000E+00F;
			image_closeButtonBack.maskable	= true;
			image_closeButtonBack.useGUILayout	= true;

			// RectTransform rectTransform_closeButtonBack
			rectTransform_closeButtonBack.pivot	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_closeButtonBack.anchorMax	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_closeButtonBack.anchorMin	= new Vector2(1.000000E+00F, 1.000000E+00F);
			rectTransform_closeButtonBack.offsetMax	= new Vector2(4.000000E+01F, 4.000000E+01F);
			rectTransform_closeButtonBack.offsetMin	= new Vector2(-9.100000E+01F, -9.100000E+01F);
			rectTransform_closeButtonBack.sizeDelta	= new Vector2(1.310000E+02F, 1.310000E+02F);
			// anchoredPosition (40, 40) is what pushes the rim past the window edge. A value of
			// (0, 0) would keep it inside the corner.
			rectTransform_closeButtonBack.anchoredPosition	= new Vector2(4.000000E+01F, 4.000000E+01F);
			rectTransform_closeButtonBack.anchoredPosition3D	= new Vector3(4.000000E+01F, 4.000000E+01F, 0.000000E+00F);
			rectTransform_closeButtonBack.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);
			canvasRenderer_closeButton.isMask	= false;

			image_closeButton.sprite	= GetSprite(MainGuiHdAtlas.ShopWindowBtnCloseHd);
			image_closeButton.type	= Image.Type.Simple;
			image_closeButton.preserveAspect	= false;
			image_closeButton.fillCenter	= true;
			image_closeButton.fillMethod	= Image.FillMethod.Radial360;
			image_closeButton.fillAmount	= 1.000000E+00F;
			image_closeButton.fillClockwise	= true;
			image_closeButton.fillOrigin	= 0;
			image_closeButton.eventAlphaThreshold	= 1.000000E+00F;
			image_closeButton.maskable	= true;
			image_closeButton.useGUILayout	= true;
			// With ColorTint, Unity multiplies the colour of the current state by colorMultiplier
			// before tinting the target image.
			button_closeButton.transition	= Selectable.Transition.ColorTint;
			// Example with multiplier 2: normal 0.502 becomes about 1.0, so the icon shows at
			// close to full colour and alpha. Pressed RGB 0.345 becomes 0.69, which is darker.
			// Disabled RGB 0.251 becomes 0.502, which is dimmer.
			button_closeButton.colors	= new ColorBlock()
			{
				disabledColor	= new Color(2.509804E-01F, 2.509804E-01F, 2.509804E-01F, 5.019608E-01F),
				highlightedColor	= new Color(5.019608E-01F, 5.019608E-01F, 5.019608E-01F, 6.980392E-01F),
				normalColor	= new Color(5.019608E-01F, 5.019608E-01F, 5.019608E-01F, 5.019608E-01F),
				pressedColor	= new Color(3.450980E-01F, 3.450980E-01F, 3.450980E-01F, 6.980392E-01F),
				colorMultiplier	= 2.000000E+00F
			};
			button_closeButton.interactable	= true;
			button_closeButton.useGUILayout	= true;

			// RectTransform rectTransform_closeButton
			rectTransform_closeButton.pivot	= new Vector2(5.000000E-01F, 5.000000E-01F);
			// The icon is centred in its rim at 104 by 103. Check: offsets of ±52 and ±51.5 give
			// that size, with the centre at (0, 0).
			rectTransform_closeButton.anchorMax	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_closeButton.anchorMin	= new Vector2(5.000000E-01F, 5.000000E-01F);
			rectTransform_closeButton.offsetMax	= new Vector2(5.200000E+01F, 5.150000E+01F);
			rectTransform_closeButton.offsetMin	= new Vector2(-5.200000E+01F, -5.150000E+01F);
			rectTransform_closeButton.sizeDelta	= new Vector2(1.040000E+02F, 1.030000E+02F);
			rectTransform_closeButton.anchoredPosition	= new Vector2(0.000000E+00F, 0.000000E+00F);
			rectTransform_closeButton.anchoredPosition3D	= new Vector3(0.000000E+00F, 0.000000E+00F, 0.000000E+00F);
			rectTransform_closeButton.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);

			// UniWebView uniWebView
			uniWebView.insets	= new UniWebViewEdgeInsets(180, 75, 75, 75);
			uniWebView.backButtonEnable	= true;
			uniWebView.bouncesEnable	= false;
			uniWebView.zoomEnable	= false;
			uniWebView.useGUILayout	= true;
			// With an empty url, loadOnStart off and auto-show off, the web view neither loads nor
			// appears on its own; something has to give it a url and show it.
			uniWebView.url	= string.Empty;
			uniWebView.loadOnStart	= false;
			uniWebView.autoShowWhenLoadComplete	= false;
			uniWebView.toolBarShow	= false;

			// Transform transform_UniWebViewObject
			transform_UniWebViewObject.localPosition	= new Vector3(-1.000000E+03F, 0.000000E+00F, -9.974998E+02F);
			transform_UniWebViewObject.localScale	= new Vector3(1.000000E+00F, 1.000000E+00F, 1.000000E+00F);


			// Called only after every reference and setting above is in place, so the viewer's
			// post-awake step sees a fully built hierarchy.
			textViewer.CallPostAwake();

		}
	}
}
