/*
 * Builds a small non-interactive row in code showing a resource icon followed by an amount,
 * initially "-5". BuildInitial creates the root named resourceSpent. BuildHierarchy attaches a
 * ResourceSpentViewModel, a horizontal layout group and a CanvasGroup to it, then creates the icon
 * and amount children. It gives their Image and Text to the view model, then sets sizes, sprite,
 * material and font. CallPostAwake runs only after everything is configured.
 */
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;
using Zallanex;
using Services.GUIGenClass.Prefabs;
using System;
namespace Services.GUIGenClass.Prefabs{
public class GenClassResourceSpent: global::GenClassTextPrefab{
	public GenClassResourceSpent(){

	}
	
	public override void BuildInitial(){
		gameobject = new UnityEngine.GameObject("resourceSpent");
	
	}
	
	
	public override void BuildHierarchy(){
       var GUIViewModel = GameObjectUtils.GetOrSet<ResourceSpentViewModel>(gameobject);
									var HorizontalLayoutGroup = GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(gameobject);
									// The CanvasGroup below sets interactable and blocksRaycasts
									// to false. Neither the row nor its children catch pointer
									// events, so clicks pass through to UI behind it; alpha stays
									// 1.
									var CanvasGroup = GameObjectUtils.GetOrSet<UnityEngine.CanvasGroup>(gameobject);
									var RectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);	
															var Gui_icon = new GameObject("icon");
									Gui_icon.layer = 5;
									Gui_icon.transform.parent = gameobject.transform;
									var CanvasRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_icon);
									var Image = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_icon);
									var LayoutElement = GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(Gui_icon);
									var IconRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_icon);					
									// Created after the icon, so the layout group places the
									// amount to the icon's right.
									var Gui_amount = new GameObject("amount");
									Gui_amount.layer = 5;
									Gui_amount.transform.parent = gameobject.transform;
									var CanvasRenderer2 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_amount);
									var Text = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Gui_amount);
									var LayoutElement2 = GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(Gui_amount);
									var AmountRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_amount);					
									GUIViewModel.icon = Image;
									GUIViewModel.amount = Text;
									// Spacing 5 with forced height expansion stretches both
									// children to the row's full height while each keeps its own
									// width, aligned top-left.
									HorizontalLayoutGroup.spacing = 5;
									HorizontalLayoutGroup.childForceExpandWidth = false;
									HorizontalLayoutGroup.childForceExpandHeight = true;
									HorizontalLayoutGroup.padding = new UnityEngine.RectOffset(0,0,0,0);
									HorizontalLayoutGroup.childAlignment = UnityEngine.TextAnchor.UpperLeft;
									HorizontalLayoutGroup.useGUILayout = true;
									CanvasGroup.alpha = 1;
									CanvasGroup.interactable = false;
									CanvasGroup.blocksRaycasts = false;
									CanvasGroup.ignoreParentGroups = false;
									RectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									RectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									RectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									// Offsets x 115.5741..239.8259 and y 137.9..229.9 give a
									// 124.2518 by 92 rect. Its midpoint (177.7, 183.9) is the
									// anchoredPosition, measured from the parent's bottom-left
									// corner because both anchors are (0,0).
									RectTransform.offsetMax = new UnityEngine.Vector2(239.8259f,229.9f);
									RectTransform.offsetMin = new UnityEngine.Vector2(115.5741f,137.9f);
									RectTransform.sizeDelta = new UnityEngine.Vector2(124.2518f,92);
									RectTransform.anchoredPosition = new UnityEngine.Vector2(177.7f,183.9f);
									RectTransform.anchoredPosition3D = new UnityEngine.Vector3(177.7f,183.9f,0);
									RectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer.isMask = false;
									Image.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.GuiTopbarNrjHd);
									Image.type = UnityEngine.UI.Image.Type.Simple;
									Image.preserveAspect = false;
									Image.fillCenter = true;
									// The icon is Type.Simple, so the fill settings here are
									// inert.
									Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image.fillAmount = 1;
									Image.fillClockwise = true;
									Image.fillOrigin = 0;
									Image.eventAlphaThreshold = 1;
									Image.maskable = true;
									// The icon renders with a material loaded from the given path
									// instead of the default UI material.
									Image.material = this.LoadAsset<UnityEngine.Material>("materials/GlowGuiIcon");
									Image.useGUILayout = true;
									// Every value is -1, meaning unset, so the layout group falls
									// back to the sizes the Image reports itself.
									LayoutElement.ignoreLayout = false;
									LayoutElement.minWidth = -1;
									LayoutElement.minHeight = -1;
									LayoutElement.preferredWidth = -1;
									LayoutElement.preferredHeight = -1;
									LayoutElement.flexibleWidth = -1;
									LayoutElement.flexibleHeight = -1;
									LayoutElement.useGUILayout = true;
									IconRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									IconRectTransform.anchorMax = new UnityEngine.Vector2(0,1);
									IconRectTransform.anchorMin = new UnityEngine.Vector2(0,1);
									// Anchored to the top-left corner: x 0..64 and y -92..0 give a
									// 64 by 92 rect centred at (32,-46).
									IconRectTransform.offsetMax = new UnityEngine.Vector2(64,0);
									IconRectTransform.offsetMin = new UnityEngine.Vector2(0,-92);
									IconRectTransform.sizeDelta = new UnityEngine.Vector2(64,92);
									IconRectTransform.anchoredPosition = new UnityEngine.Vector2(32,-46);
									IconRectTransform.anchoredPosition3D = new UnityEngine.Vector3(32,-46,0);
									IconRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer2.isMask = false;
									Text.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
									Text.text = "-5";
									Text.supportRichText = true;
									Text.resizeTextForBestFit = false;
									Text.resizeTextMinSize = 10;
									Text.resizeTextMaxSize = 40;
									Text.alignment = UnityEngine.TextAnchor.MiddleLeft;
									// Best fit is off, so the amount renders at 60 regardless of
									// the 10 to 40 range. With Wrap and Truncate, text too wide
									// for its rect wraps, and lines beyond the rect's height are
									// cut.
									Text.fontSize = 60;
									Text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
									Text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
									Text.lineSpacing = 1;
									Text.fontStyle = UnityEngine.FontStyle.Normal;
									Text.maskable = true;
									Text.useGUILayout = true;
									// All -1 again, so the amount's width and height come from the
									// Text's own preferred size.
									LayoutElement2.ignoreLayout = false;
									LayoutElement2.minWidth = -1;
									LayoutElement2.minHeight = -1;
									LayoutElement2.preferredWidth = -1;
									LayoutElement2.preferredHeight = -1;
									LayoutElement2.flexibleWidth = -1;
									LayoutElement2.flexibleHeight = -1;
									LayoutElement2.useGUILayout = true;
									AmountRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									AmountRectTransform.anchorMax = new UnityEngine.Vector2(0,1);
									AmountRectTransform.anchorMin = new UnityEngine.Vector2(0,1);
									// The amount starts at x 69, which is the icon's 64 width plus
									// the 5 spacing. Its 55.2518 width makes 64 + 5 + 55.2518 =
									// 124.2518, exactly the root width set above.
									AmountRectTransform.offsetMax = new UnityEngine.Vector2(124.2518f,0);
									AmountRectTransform.offsetMin = new UnityEngine.Vector2(69,-92);
									AmountRectTransform.sizeDelta = new UnityEngine.Vector2(55.2518f,92);
									AmountRectTransform.anchoredPosition = new UnityEngine.Vector2(96.6259f,-46);
									AmountRectTransform.anchoredPosition3D = new UnityEngine.Vector3(96.6259f,-46,0);
									AmountRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
						// Runs after the icon, amount and all layout values are set, so the
						// post-awake step works on the finished row.
						GUIViewModel.CallPostAwake();

		}
}
}
