/*
 * Builds the comicsPlayer prefab. BuildInitial creates the root object, and BuildHierarchy adds a
 * ComicsPlayer component and a UI-layer tree beneath it. Under content sit an opaque black
 * Background, then a Container holding Strips and a Next arrow, and finally a transparent
 * full-size Button. Strips holds one Strip, made of a full-height Image and a bottom caption Label
 * with Text. The component is handed the button as nextButton, the Strip as stripBase and content
 * as content, with isModal and dontShowSmartphoneWhenClosed set to false. Content is saved
 * inactive, and CallPostAwake runs after every setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;
using TalriTec.Utils;

namespace Services.GUIGenClass.Prefabs {
public class GenClassComicsPlayer: GenClassTextPrefab {

public GenClassComicsPlayer(): base() {}

	/// <summary>
	/// Присвоение инициализации на этапе создания ресурса, перед его сохранением
	/// </summary>
	public override void BuildInitial() {
	    gameobject = new GameObject("comicsPlayer");
	}

	/// <summary>
	/// Присвоение настроек компонентов префабу
	/// </summary>
	public override void BuildHierarchy () {
		ComicsPlayer gUITextPrefabComponent = gameobject.GetOrSet<ComicsPlayer>();		
		RectTransform rectTransform = gameobject.GetOrSet<RectTransform>();
		// gameobject child: content
		GameObject Content = new GameObject ("content");
		Content.layer = 5;
		Content.transform.parent = gameobject.transform;
		RectTransform ContentRectTransform = Content.GetOrSet<RectTransform>();
		// gameobject child: Background
		GameObject Background = new GameObject ("Background");
		Background.layer = 5;
		Background.transform.parent = Content.transform;
		CanvasRenderer BackgroundCanvasRenderer = Background.GetOrSet<CanvasRenderer>();		
		// Locals named Image, Text and Button share their names with UnityEngine.UI types. Those
		// types are therefore written with the full namespace, so that the names do not resolve to
		// the locals.
		UnityEngine.UI.Image BackgroundImage = Background.GetOrSet<UnityEngine.UI.Image>();		
		RectTransform BackgroundRectTransform = Background.GetOrSet<RectTransform>();
		// gameobject child: Container
		GameObject Container = new GameObject ("Container");
		Container.layer = 5;
		Container.transform.parent = Content.transform;
		RectTransform ContainerRectTransform = Container.GetOrSet<RectTransform>();
		// gameobject child: Strips
		GameObject Strips = new GameObject ("Strips");
		Strips.layer = 5;
		Strips.transform.parent = Container.transform;
		RectTransform StripsRectTransform = Strips.GetOrSet<RectTransform>();
		// gameobject child: Strip
		GameObject Strip = new GameObject ("Strip");
		Strip.layer = 5;
		Strip.transform.parent = Strips.transform;
		RectTransform StripRectTransform = Strip.GetOrSet<RectTransform>();
		// gameobject child: Image
		GameObject Image = new GameObject ("Image");
		Image.layer = 5;
		Image.transform.parent = Strip.transform;
		CanvasRenderer ImageCanvasRenderer = Image.GetOrSet<CanvasRenderer>();		
		UnityEngine.UI.Image ImageImage = Image.GetOrSet<UnityEngine.UI.Image>();		
		RectTransform ImageRectTransform = Image.GetOrSet<RectTransform>();
		// gameobject child: Label
		GameObject Label = new GameObject ("Label");
		Label.layer = 5;
		Label.transform.parent = Strip.transform;
		CanvasRenderer LabelCanvasRenderer = Label.GetOrSet<CanvasRenderer>();		
		UnityEngine.UI.Image LabelImage = Label.GetOrSet<UnityEngine.UI.Image>();		
		RectTransform LabelRectTransform = Label.GetOrSet<RectTransform>();
		// gameobject child: Text
		GameObject Text = new GameObject ("Text");
		Text.layer = 5;
		Text.transform.parent = Label.transform;
		CanvasRenderer TextCanvasRenderer = Text.GetOrSet<CanvasRenderer>();		
		UnityEngine.UI.Text TextText = Text.GetOrSet<UnityEngine.UI.Text>();		
		RectTransform TextRectTransform = Text.GetOrSet<RectTransform>();
		// gameobject child: Next
		GameObject Next = new GameObject ("Next");
		Next.layer = 5;
		Next.transform.parent = Container.transform;
		CanvasRenderer NextCanvasRenderer = Next.GetOrSet<CanvasRenderer>();		
		UnityEngine.UI.Image NextImage = Next.GetOrSet<UnityEngine.UI.Image>();		
		RectTransform NextRectTransform = Next.GetOrSet<RectTransform>();
		// gameobject child: Button
		GameObject Button = new GameObject ("Button");
		Button.layer = 5;
		Button.transform.parent = Content.transform;
		UnityEngine.UI.Button ButtonButton = Button.GetOrSet<UnityEngine.UI.Button>();		
		CanvasRenderer ButtonCanvasRenderer = Button.GetOrSet<CanvasRenderer>();		
		UnityEngine.UI.Image ButtonImage = Button.GetOrSet<UnityEngine.UI.Image>();		
		RectTransform ButtonRectTransform = Button.GetOrSet<RectTransform>();
		// nextButton is the transparent full-size Button, not the arrow; the arrow only supplies
		// its visuals.
		gUITextPrefabComponent.nextButton = ButtonButton;
		// Pointing targetGraphic and image at NextImage makes the ColorTint transition set below
		// tint the arrow instead of the button's own invisible image.
		ButtonButton.targetGraphic = NextImage;
		((Selectable)ButtonButton).image = NextImage;
		gUITextPrefabComponent.stripBase = Strip;
		gUITextPrefabComponent.content = Content;
		gUITextPrefabComponent.isModal = false;
		gUITextPrefabComponent.dontShowSmartphoneWhenClosed = false;
		rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		rectTransform.anchorMax = new Vector2 (1f, 1f);
		rectTransform.anchorMin = new Vector2 (0f, 0f);
		rectTransform.offsetMax = new Vector2 (0f, 6.103516E-05f);
		rectTransform.offsetMin = new Vector2 (0f, 6.103516E-05f);
		rectTransform.sizeDelta = new Vector2 (0f, 0f);
		rectTransform.anchoredPosition = new Vector2 (0f, 6.103516E-05f);
		rectTransform.anchoredPosition3D = new Vector3 (0f, 6.103516E-05f, 0f);
		rectTransform.localScale = new Vector3 (1f, 1f, 1f);
		// Content is saved inactive, so the whole tree, the button included, is hidden and
		// receives no clicks until content is activated.
		Content.SetActive(false);
		ContentRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		ContentRectTransform.anchorMax = new Vector2 (1f, 1f);
		ContentRectTransform.anchorMin = new Vector2 (0f, 0f);
		ContentRectTransform.offsetMax = new Vector2 (0f, 0f);
		ContentRectTransform.offsetMin = new Vector2 (0f, 0f);
		ContentRectTransform.sizeDelta = new Vector2 (0f, 0f);
		ContentRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		ContentRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		ContentRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		BackgroundCanvasRenderer.isMask = false;
		BackgroundImage.type = UnityEngine.UI.Image.Type.Simple;
		BackgroundImage.preserveAspect = false;
		BackgroundImage.fillCenter = true;
		BackgroundImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		BackgroundImage.fillAmount = 1f;
		BackgroundImage.fillClockwise = true;
		BackgroundImage.fillOrigin = 0;
		BackgroundImage.eventAlphaThreshold = 1f;
		BackgroundImage.maskable = true;
		// Opaque black fills all of content behind every other child.
		BackgroundImage.color = new Color (0f, 0f, 0f, 1f);
		BackgroundImage.useGUILayout = true;
		BackgroundRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		BackgroundRectTransform.anchorMax = new Vector2 (1f, 1f);
		BackgroundRectTransform.anchorMin = new Vector2 (0f, 0f);
		BackgroundRectTransform.offsetMax = new Vector2 (0f, -3.051758E-05f);
		BackgroundRectTransform.offsetMin = new Vector2 (0f, -3.051758E-05f);
		BackgroundRectTransform.sizeDelta = new Vector2 (0f, 0f);
		BackgroundRectTransform.anchoredPosition = new Vector2 (0f, -3.051758E-05f);
		BackgroundRectTransform.anchoredPosition3D = new Vector3 (0f, -3.051758E-05f, 0f);
		BackgroundRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		ContainerRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		ContainerRectTransform.anchorMax = new Vector2 (1f, 1f);
		ContainerRectTransform.anchorMin = new Vector2 (0f, 0f);
		ContainerRectTransform.offsetMax = new Vector2 (0f, 0f);
		ContainerRectTransform.offsetMin = new Vector2 (0f, 0f);
		ContainerRectTransform.sizeDelta = new Vector2 (0f, 0f);
		ContainerRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		ContainerRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		ContainerRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		StripsRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		StripsRectTransform.anchorMax = new Vector2 (1f, 1f);
		StripsRectTransform.anchorMin = new Vector2 (0f, 0f);
		StripsRectTransform.offsetMax = new Vector2 (0f, -3.051758E-05f);
		StripsRectTransform.offsetMin = new Vector2 (0f, -3.051758E-05f);
		StripsRectTransform.sizeDelta = new Vector2 (0f, 0f);
		StripsRectTransform.anchoredPosition = new Vector2 (0f, -3.051758E-05f);
		StripsRectTransform.anchoredPosition3D = new Vector3 (0f, -3.051758E-05f, 0f);
		StripsRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		StripRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		StripRectTransform.anchorMax = new Vector2 (1f, 1f);
		StripRectTransform.anchorMin = new Vector2 (0f, 0f);
		StripRectTransform.offsetMax = new Vector2 (0f, 0f);
		StripRectTransform.offsetMin = new Vector2 (0f, 0f);
		StripRectTransform.sizeDelta = new Vector2 (0f, 0f);
		StripRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		StripRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		StripRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		ImageCanvasRenderer.isMask = false;
		// The Image anchors x 0.5 and y 0–1 fix it at the horizontal center at full parent height.
		// Offsets of ±1366 give a fixed width of 1366 - (-1366) = 2732, and anchoredPosition (0,0)
		// keeps it centered.
		ImageImage.sprite = GetSprite(MainGuiHdAtlas.GkThrowTargetHd);
		ImageImage.type = UnityEngine.UI.Image.Type.Simple;
		ImageImage.preserveAspect = false;
		ImageImage.fillCenter = true;
		ImageImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		ImageImage.fillAmount = 1f;
		ImageImage.fillClockwise = true;
		ImageImage.fillOrigin = 0;
		ImageImage.eventAlphaThreshold = 1f;
		ImageImage.maskable = true;
		ImageImage.useGUILayout = true;
		ImageRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		ImageRectTransform.anchorMax = new Vector2 (0.5f, 1f);
		ImageRectTransform.anchorMin = new Vector2 (0.5f, 0f);
		ImageRectTransform.offsetMax = new Vector2 (1366f, 0f);
		ImageRectTransform.offsetMin = new Vector2 (-1366f, 0f);
		ImageRectTransform.sizeDelta = new Vector2 (2732f, 0f);
		ImageRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		ImageRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		ImageRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		LabelCanvasRenderer.isMask = false;
		// The Sliced type draws the caption sprite according to its border settings, so it can
		// stretch to the label's 1620×411 size.
		LabelImage.sprite = GetSprite(MainGuiHdAtlas.ComicsCaption3SliceHd);
		LabelImage.type = UnityEngine.UI.Image.Type.Sliced;
		LabelImage.preserveAspect = false;
		LabelImage.fillCenter = true;
		LabelImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		LabelImage.fillAmount = 1f;
		LabelImage.fillClockwise = true;
		LabelImage.fillOrigin = 0;
		LabelImage.eventAlphaThreshold = 1f;
		LabelImage.maskable = true;
		LabelImage.useGUILayout = true;
		// Both Label anchors sit at (0.5,0), the bottom center. offsetMin (-810,12.5) and
		// offsetMax (810,423.5) give sizeDelta (1620,411). With pivot (0.5,0.5), anchoredPosition
		// = offsetMin + pivot*size = (-810+810, 12.5+205.5) = (0,218), which matches the values
		// set.
		LabelRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		LabelRectTransform.anchorMax = new Vector2 (0.5f, 0f);
		LabelRectTransform.anchorMin = new Vector2 (0.5f, 0f);
		LabelRectTransform.offsetMax = new Vector2 (810f, 423.5f);
		LabelRectTransform.offsetMin = new Vector2 (-810f, 12.5f);
		LabelRectTransform.sizeDelta = new Vector2 (1620f, 411f);
		LabelRectTransform.anchoredPosition = new Vector2 (0f, 218f);
		LabelRectTransform.anchoredPosition3D = new Vector3 (0f, 218f, 0f);
		LabelRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		TextCanvasRenderer.isMask = false;
		TextText.font = LoadAsset<Font>("fonts/ttf/5UEB25Ji");
		TextText.text = @"(test) Несмотря на то, что команда играет в серьезных турнирах сравнительно недавно, амбиций у ребят много. Их основная цель - молодежная хоккейная лига.";
		TextText.supportRichText = true;
		TextText.resizeTextForBestFit = false;
		TextText.resizeTextMinSize = 10;
		TextText.resizeTextMaxSize = 40;
		// The text stays at size 64 and bold, left-aligned and vertically centered. Horizontal
		// wrap breaks lines at the rect's width, while vertical overflow lets extra lines run past
		// its top and bottom instead of being cut.
		TextText.alignment = TextAnchor.MiddleLeft;
		TextText.fontSize = 64;
		TextText.horizontalOverflow = HorizontalWrapMode.Wrap;
		TextText.verticalOverflow = VerticalWrapMode.Overflow;
		TextText.lineSpacing = 1f;
		TextText.fontStyle = FontStyle.Bold;
		TextText.maskable = true;
		TextText.color = new Color (0.1921569f, 0.3215686f, 0.6313726f, 1f);
		TextText.useGUILayout = true;
		// Text stretches over Label with insets. offsetMin (80,10) and offsetMax (-80,-10) leave
		// 80 units at each side and 10 at the top and bottom, so sizeDelta is (-160,-20). Inside
		// the 1620×411 label, that gives a 1460×391 text area.
		TextRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		TextRectTransform.anchorMax = new Vector2 (1f, 1f);
		TextRectTransform.anchorMin = new Vector2 (0f, 0f);
		TextRectTransform.offsetMax = new Vector2 (-80f, -10f);
		TextRectTransform.offsetMin = new Vector2 (80f, 10f);
		TextRectTransform.sizeDelta = new Vector2 (-160f, -20f);
		TextRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		TextRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		TextRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		NextCanvasRenderer.isMask = false;
		NextImage.sprite = GetSprite(MainGuiHdAtlas.ArrowGreenHd);
		NextImage.type = UnityEngine.UI.Image.Type.Simple;
		NextImage.preserveAspect = false;
		NextImage.fillCenter = true;
		NextImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		NextImage.fillAmount = 1f;
		NextImage.fillClockwise = true;
		NextImage.fillOrigin = 0;
		NextImage.eventAlphaThreshold = 1f;
		NextImage.maskable = true;
		NextImage.useGUILayout = true;
		// Next is anchored at (1,0), the bottom-right corner. offsetMin (-185,29.5) and offsetMax
		// (-15,210.5) give sizeDelta (170,181). With the centered pivot, anchoredPosition =
		// (-185+85, 29.5+90.5) = (-100,120), so the arrow's center is 100 left of the corner and
		// 120 above it.
		NextRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		NextRectTransform.anchorMax = new Vector2 (1f, 0f);
		NextRectTransform.anchorMin = new Vector2 (1f, 0f);
		NextRectTransform.offsetMax = new Vector2 (-15f, 210.5f);
		NextRectTransform.offsetMin = new Vector2 (-185f, 29.5f);
		NextRectTransform.sizeDelta = new Vector2 (170f, 181f);
		NextRectTransform.anchoredPosition = new Vector2 (-100f, 120f);
		NextRectTransform.anchoredPosition3D = new Vector3 (-100f, 120f, 0f);
		NextRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		((Selectable)ButtonButton).transition = Selectable.Transition.ColorTint;
		((Selectable)ButtonButton).interactable = true;
		ButtonButton.useGUILayout = true;
		// The button's own image is white at alpha 0, so it stays invisible while spanning all of
		// content as the click area. Its tint shows on the arrow through targetGraphic.
		ButtonCanvasRenderer.isMask = false;
		ButtonImage.type = UnityEngine.UI.Image.Type.Simple;
		ButtonImage.preserveAspect = false;
		ButtonImage.fillCenter = true;
		ButtonImage.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
		ButtonImage.fillAmount = 1f;
		ButtonImage.fillClockwise = true;
		ButtonImage.fillOrigin = 0;
		ButtonImage.eventAlphaThreshold = 1f;
		ButtonImage.maskable = true;
		ButtonImage.color = new Color (1f, 1f, 1f, 0f);
		ButtonImage.useGUILayout = true;
		ButtonRectTransform.pivot = new Vector2 (0.5f, 0.5f);
		ButtonRectTransform.anchorMax = new Vector2 (1f, 1f);
		ButtonRectTransform.anchorMin = new Vector2 (0f, 0f);
		ButtonRectTransform.offsetMax = new Vector2 (0f, 0f);
		ButtonRectTransform.offsetMin = new Vector2 (0f, 0f);
		ButtonRectTransform.sizeDelta = new Vector2 (0f, 0f);
		ButtonRectTransform.anchoredPosition = new Vector2 (0f, 0f);
		ButtonRectTransform.anchoredPosition3D = new Vector3 (0f, 0f, 0f);
		ButtonRectTransform.localScale = new Vector3 (1f, 1f, 1f);
		// CallPostAwake is called only after the references and every child setting above are in
		// place.
		gUITextPrefabComponent.CallPostAwake();
	}
}
}
