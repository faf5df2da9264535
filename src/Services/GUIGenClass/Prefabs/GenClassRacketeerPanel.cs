/*
 * Builds a fixed-size shop panel in code: a plaque background, a central icon, a horizontal
 * container for item rows, and a buy button holding a price label and a small icon. BuildInitial
 * creates the root named racketeerPanel. BuildHierarchy creates the four direct children in order,
 * nests priceText and a second icon under the button, and passes the button, its text and icon,
 * the container and the top icon to RacketeerPanelViewModel. Properties are set only after the
 * whole tree exists, and CallPostAwake comes last. The container gets no children in this method.
 */
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;
using Zallanex.ViewModels;
using Zallanex.Infrastructure;
using Services.GUIGenClass.Prefabs;
using System;
namespace Services.GUIGenClass.Prefabs{
public class GenClassRacketeerPanel: global::GenClassTextPrefab{
	public GenClassRacketeerPanel(){

	}
	
	public override void BuildInitial(){
		gameobject = new UnityEngine.GameObject("racketeerPanel");
	
	}
	
	
	public override void BuildHierarchy(){
       // The root carries a LayoutElement, so a parent layout group can size the panel from the
       // 440 by 474 values set below, while its own RectTransform starts at zero size.
       var gui_LayoutComponent = GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(gameobject);
									var GUIViewModel = GameObjectUtils.GetOrSet<Zallanex.ViewModels.RacketeerPanelViewModel>(gameobject);
									var RectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);	
															// Sibling order follows creation order, so the
															// background comes first and renders behind the
															// icon, item list and button created after it.
															var Gui_background = new GameObject("background");
									Gui_background.layer = 5;
									Gui_background.transform.parent = gameobject.transform;
									var CanvasRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_background);
									var Image = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_background);
									var BackgroundRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_background);					
									var Gui_icon = new GameObject("icon");
									Gui_icon.layer = 5;
									Gui_icon.transform.parent = gameobject.transform;
									var CanvasRenderer2 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_icon);
									var Image2 = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_icon);
									var IconRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_icon);					
									var Gui_itemsList = new GameObject("itemsList");
									Gui_itemsList.layer = 5;
									Gui_itemsList.transform.parent = gameobject.transform;
									var HorizontalLayoutGroup = GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(Gui_itemsList);
									var ContainerRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_itemsList);					
									// The button is both a Button and a HorizontalLayoutGroup, so
									// its two children (price text, then icon) are laid out in a
									// row inside it.
									var Gui_bankButton = new GameObject("bankButton");
									Gui_bankButton.layer = 5;
									Gui_bankButton.transform.parent = gameobject.transform;
									var CanvasRenderer3 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_bankButton);
									var Image3 = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_bankButton);
									var Button = GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(Gui_bankButton);
									var HorizontalLayoutGroup3 = GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(Gui_bankButton);
									var ButtonRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_bankButton);					
									var Gui_priceText = new GameObject("priceText");
									Gui_priceText.layer = 5;
									// priceText and the second icon are parented to the button
									// rather than the root, so they move with it and are arranged
									// by its layout group.
									Gui_priceText.transform.parent = Gui_bankButton.transform;
									var CanvasRenderer4 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_priceText);
									var Text = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Gui_priceText);
									var Outline = GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(Gui_priceText);
									var PriceTextRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_priceText);					
									var Gui_icon2 = new GameObject("icon");
									Gui_icon2.layer = 5;
									Gui_icon2.transform.parent = Gui_bankButton.transform;
									var CanvasRenderer5 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_icon2);
									var Image4 = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_icon2);
									var RectTransform4 = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_icon2);					
									// The view model holds references to these five components.
									// The background Image and the button's own Image are not
									// handed to it.
									GUIViewModel.buy = Button;
									GUIViewModel.buyText = Text;
									GUIViewModel.buyImage = Image4;
									GUIViewModel.container = ContainerRectTransform;
									GUIViewModel.icon = Image2;
									gui_LayoutComponent.ignoreLayout = false;
									// Minimum and preferred are both 440 by 474, so a parent
									// layout that honours them gives the panel exactly that size.
									// Flexible -1 leaves flexible size unset, so the panel claims
									// no extra space.
									gui_LayoutComponent.minWidth = 440;
									gui_LayoutComponent.minHeight = 474;
									gui_LayoutComponent.preferredWidth = 440;
									gui_LayoutComponent.preferredHeight = 474;
									gui_LayoutComponent.flexibleWidth = -1;
									gui_LayoutComponent.flexibleHeight = -1;
									gui_LayoutComponent.useGUILayout = true;
									// If a parent layout group drives this rect, it replaces this
									// zero size with the LayoutElement values. The children below
									// are positioned against whatever size results.
									RectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									RectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									RectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									RectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									RectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									RectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									RectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									RectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									RectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer.isMask = false;
									Image.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.BankItemPlaqueShortHd);
									Image.type = UnityEngine.UI.Image.Type.Simple;
									Image.preserveAspect = false;
									Image.fillCenter = true;
									// The background is Type.Simple, so these fill settings are
									// inert; they only act on Type.Filled images.
									Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image.fillAmount = 1;
									Image.fillClockwise = true;
									Image.fillOrigin = 0;
									// An eventAlphaThreshold of 1 sets the alpha hit-test minimum
									// to 0, so the whole plaque rect, transparent pixels included,
									// counts for pointer hits.
									Image.eventAlphaThreshold = 1;
									Image.maskable = true;
									Image.useGUILayout = true;
									BackgroundRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									// Anchors from (0,0) to (1,1) with zero offsets stretch the
									// background over the entire panel, so it follows the panel's
									// final size.
									BackgroundRectTransform.anchorMax = new UnityEngine.Vector2(1,1);
									BackgroundRectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									BackgroundRectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									BackgroundRectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									BackgroundRectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									BackgroundRectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									BackgroundRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									BackgroundRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer2.isMask = false;
									Image2.type = UnityEngine.UI.Image.Type.Simple;
									Image2.preserveAspect = false;
									Image2.fillCenter = true;
									Image2.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image2.fillAmount = 1;
									Image2.fillClockwise = true;
									Image2.fillOrigin = 0;
									Image2.eventAlphaThreshold = 1;
									Image2.maskable = true;
									Image2.useGUILayout = true;
									IconRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									IconRectTransform.anchorMax = new UnityEngine.Vector2(0.5f,0.5f);
									IconRectTransform.anchorMin = new UnityEngine.Vector2(0.5f,0.5f);
									// The icon is anchored at the panel centre. Offsets (-62,36)
									// to (62,144) give width 62-(-62)=124 and height 144-36=108.
									// With a centre pivot, the position is the midpoint
									// (0,(36+144)/2)=(0,90), which is why sizeDelta and
									// anchoredPosition repeat those numbers.
									IconRectTransform.offsetMax = new UnityEngine.Vector2(62,144);
									IconRectTransform.offsetMin = new UnityEngine.Vector2(-62,36);
									IconRectTransform.sizeDelta = new UnityEngine.Vector2(124,108);
									IconRectTransform.anchoredPosition = new UnityEngine.Vector2(0,90);
									IconRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,90,0);
									IconRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									// Items sit 5 units apart and centred. Padding of 30 left and
									// right inside the 440-wide container leaves 380 for them.
									// Forced height expansion stretches each item to the
									// container's height, while widths stay at what each item
									// prefers.
									HorizontalLayoutGroup.spacing = 5;
									HorizontalLayoutGroup.childForceExpandWidth = false;
									HorizontalLayoutGroup.childForceExpandHeight = true;
									HorizontalLayoutGroup.padding = new UnityEngine.RectOffset(30,30,0,0);
									HorizontalLayoutGroup.childAlignment = UnityEngine.TextAnchor.MiddleCenter;
									HorizontalLayoutGroup.useGUILayout = true;
									ContainerRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									ContainerRectTransform.anchorMax = new UnityEngine.Vector2(0.5f,0.5f);
									ContainerRectTransform.anchorMin = new UnityEngine.Vector2(0.5f,0.5f);
									// Offsets x -220..220 and y -149.5..-49.5 give a 440 by 100
									// rect, the full panel width. Its midpoint y is (-149.5 +
									// -49.5)/2 = -99.5, so the list sits 99.5 below the panel
									// centre.
									ContainerRectTransform.offsetMax = new UnityEngine.Vector2(220,(-49.5f));
									ContainerRectTransform.offsetMin = new UnityEngine.Vector2(-220,(-149.5f));
									ContainerRectTransform.sizeDelta = new UnityEngine.Vector2(440,100);
									ContainerRectTransform.anchoredPosition = new UnityEngine.Vector2(0,(-99.5f));
									ContainerRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,(-99.5f),0);
									ContainerRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer3.isMask = false;
									Image3.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopButtonGreen3SliceHd);
									// Sliced draws the sprite's borders unscaled and stretches
									// only its middle, so the green sprite can fill the 405-wide
									// button without distorting its ends.
									Image3.type = UnityEngine.UI.Image.Type.Sliced;
									Image3.preserveAspect = false;
									Image3.fillCenter = true;
									Image3.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image3.fillAmount = 1;
									Image3.fillClockwise = true;
									Image3.fillOrigin = 0;
									Image3.eventAlphaThreshold = 1;
									Image3.maskable = true;
									Image3.useGUILayout = true;
									// targetGraphic and image both point at Image3, so the colour
									// tint below applies to the button background only, not to its
									// text or icon.
									Button.targetGraphic = Image3;
									Button.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
									// Unity multiplies each tint by colorMultiplier. With 2,
									// normal 0.502 grey becomes about 1.0, showing the sprite in
									// its own colours, almost opaque. Pressed 0.345 becomes about
									// 0.69, which is darker, and disabled 0.251 becomes about 0.5
									// grey with alpha near 1.
									Button.colors = 	new UnityEngine.UI.ColorBlock{
										disabledColor = new UnityEngine.Color(0.2509804f,0.2509804f,0.2509804f,0.5019608f),
										highlightedColor = new UnityEngine.Color(0.5019608f,0.5019608f,0.5019608f,0.6980392f),
										normalColor = new UnityEngine.Color(0.5019608f,0.5019608f,0.5019608f,0.5019608f),
										pressedColor = new UnityEngine.Color(0.345098f,0.345098f,0.345098f,0.6980392f),
										colorMultiplier = 2,
									};
									
									
									
									Button.interactable = true;
									Button.image = Image3;
									Button.useGUILayout = true;
									HorizontalLayoutGroup3.spacing = 0;
									HorizontalLayoutGroup3.childForceExpandWidth = false;
									HorizontalLayoutGroup3.childForceExpandHeight = false;
									// RectOffset takes left, right, top, bottom: 10 on the left,
									// top and bottom, and none on the right. The price text starts
									// 10 in from the left edge, with content left-aligned and
									// vertically centred.
									HorizontalLayoutGroup3.padding = new UnityEngine.RectOffset(10,0,10,10);
									HorizontalLayoutGroup3.childAlignment = UnityEngine.TextAnchor.MiddleLeft;
									HorizontalLayoutGroup3.useGUILayout = true;
									ButtonRectTransform.pivot = new UnityEngine.Vector2(0.5f,0);
									ButtonRectTransform.anchorMax = new UnityEngine.Vector2(0.5f,0);
									ButtonRectTransform.anchorMin = new UnityEngine.Vector2(0.5f,0);
									// Pivot and anchors sit at the bottom centre of the panel.
									// Offsets x ±202.5 give width 405, and y 6..94 gives height
									// 88. Because the pivot is at the bottom, the anchored y
									// equals the bottom edge, 6.
									ButtonRectTransform.offsetMax = new UnityEngine.Vector2(202.5f,94);
									ButtonRectTransform.offsetMin = new UnityEngine.Vector2(-202.5f,6);
									ButtonRectTransform.sizeDelta = new UnityEngine.Vector2(405,88);
									ButtonRectTransform.anchoredPosition = new UnityEngine.Vector2(0,6);
									ButtonRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,6,0);
									ButtonRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer4.isMask = false;
									Text.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/PTSansCations");
									Text.text = "Купить за 100";
									Text.supportRichText = true;
									Text.resizeTextForBestFit = false;
									Text.resizeTextMinSize = 10;
									Text.resizeTextMaxSize = 40;
									Text.alignment = UnityEngine.TextAnchor.MiddleLeft;
									// Best fit is off, so the 10 to 40 resize range is unused and
									// the price renders at 42, bold.
									Text.fontSize = 42;
									// Overflow lets the label run wider than its rect instead of
									// wrapping. Wrapped lines would otherwise be cut by the
									// Truncate setting on the next line.
									Text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Overflow;
									Text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
									Text.lineSpacing = 1;
									Text.fontStyle = UnityEngine.FontStyle.Bold;
									Text.maskable = true;
									Text.useGUILayout = true;
									Outline.effectColor = new UnityEngine.Color(0,0,0,0.5f);
									// As with any Outline, the (2,-2) distance yields a 2-unit
									// black border at half alpha around the price text.
									Outline.effectDistance = new UnityEngine.Vector2(2,(-2));
									Outline.useGraphicAlpha = true;
									Outline.useGUILayout = true;
									PriceTextRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									PriceTextRectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									PriceTextRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									PriceTextRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer5.isMask = false;
									Image4.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.MgGoalkeeperIconPuckHd);
									Image4.type = UnityEngine.UI.Image.Type.Simple;
									// preserveAspect keeps the sprite's proportions inside
									// whatever rect the button's layout gives the icon.
									Image4.preserveAspect = true;
									Image4.fillCenter = true;
									Image4.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image4.fillAmount = 1;
									Image4.fillClockwise = true;
									Image4.fillOrigin = 0;
									Image4.eventAlphaThreshold = 1;
									Image4.maskable = true;
									Image4.useGUILayout = true;
									RectTransform4.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									RectTransform4.anchorMax = new UnityEngine.Vector2(0,0);
									RectTransform4.anchorMin = new UnityEngine.Vector2(0,0);
									RectTransform4.offsetMax = new UnityEngine.Vector2(0,0);
									RectTransform4.offsetMin = new UnityEngine.Vector2(0,0);
									RectTransform4.sizeDelta = new UnityEngine.Vector2(0,0);
									RectTransform4.anchoredPosition = new UnityEngine.Vector2(0,0);
									RectTransform4.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									RectTransform4.localScale =new UnityEngine.Vector3(1,1,1);
						// Runs after all five view model fields and every child component are
						// configured, so the post-awake step sees the finished panel.
						GUIViewModel.CallPostAwake();

		}
}
}
