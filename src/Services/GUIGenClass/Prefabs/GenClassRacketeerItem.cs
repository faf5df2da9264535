/*
 * Builds a UI row that shows a text label followed by an icon. BuildInitial creates the root
 * GameObject named racketeerItem. BuildHierarchy then attaches components to that root, creates
 * the text and icon children, and hands their Text and Image to RacketeerItemViewModel as label
 * and icon before setting every layout and display property. BuildHierarchy reads the gameobject
 * field, so it expects BuildInitial to have run first. The view model's CallPostAwake is invoked
 * only at the very end.
 */
using UnityEngine;
using TalriTec.Utils;
using UnityEngine.UI;
using Zallanex;
using Services.GUIGenClass.Prefabs;
using System;
namespace Services.GUIGenClass.Prefabs{
public class GenClassRacketeerItem: global::GenClassTextPrefab{
	public GenClassRacketeerItem(){

	}
	
	public override void BuildInitial(){
		gameobject = new UnityEngine.GameObject("racketeerItem");
	
	}
	
	
	public override void BuildHierarchy(){
       // Each GetOrSet call returns a component of the named type on the given object. The
       // variables keep those references so the later block can configure them once the whole tree
       // exists.
       var GUIViewModel = GameObjectUtils.GetOrSet<RacketeerItemViewModel>(gameobject);
									var HorizontalLayoutGroup = GameObjectUtils.GetOrSet<UnityEngine.UI.HorizontalLayoutGroup>(gameobject);
									var RectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);					
									var Gui_text = new GameObject("text");
									// Layer 5 is Unity's built-in UI layer, so cameras and
									// raycasters that filter on it include both children.
									Gui_text.layer = 5;
									// Children are parented in creation order, so the text is the
									// first sibling and the icon the second. The horizontal layout
									// group places them left to right in that order: label, then
									// icon.
									Gui_text.transform.parent = gameobject.transform;
									var CanvasRenderer = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_text);
									var Text = GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(Gui_text);
									var Outline = GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(Gui_text);
									var LabelRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_text);					
									var Gui_icon = new GameObject("icon");
									Gui_icon.layer = 5;
									Gui_icon.transform.parent = gameobject.transform;
									var CanvasRenderer2 = GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(Gui_icon);
									var Image = GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(Gui_icon);
									var LayoutElement = GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(Gui_icon);
									var IconRectTransform = GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(Gui_icon);					
									// The view model gets references to the child components, so
									// later changes it makes to label or icon show directly on
									// these children.
									GUIViewModel.icon = Image;
									GUIViewModel.label = Text;
									// Zero spacing and padding with forced expansion off lets each
									// child keep its own size. The two sit flush against each
									// other, vertically centred on the left.
									HorizontalLayoutGroup.spacing = 0;
									HorizontalLayoutGroup.childForceExpandWidth = false;
									HorizontalLayoutGroup.childForceExpandHeight = false;
									HorizontalLayoutGroup.padding = new UnityEngine.RectOffset(0,0,0,0);
									HorizontalLayoutGroup.childAlignment = UnityEngine.TextAnchor.MiddleLeft;
									// The root rect has zero size, with its pivot and anchors at
									// the parent's bottom-left corner. Nothing in this method
									// gives it a width or height.
									HorizontalLayoutGroup.useGUILayout = true;									RectTransform.pivot = new UnityEngine.Vector2(0,0);
									RectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									RectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									RectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									RectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									RectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									RectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									RectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									RectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer.isMask = false;
									Text.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
									Text.text = "100";
									Text.supportRichText = true;
									// Best fit is off, so resizeTextMinSize and resizeTextMaxSize
									// have no effect and the label renders at fontSize 50.
									Text.resizeTextForBestFit = false;
									Text.resizeTextMinSize = 10;
									Text.resizeTextMaxSize = 40;
									Text.alignment = UnityEngine.TextAnchor.MiddleRight;
									Text.fontSize = 50;
									Text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
									Text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
									Text.lineSpacing = 1;
									Text.fontStyle = UnityEngine.FontStyle.Normal;
									Text.maskable = true;
									Text.useGUILayout = true;
									// Outline draws shadow copies at plus and minus both
									// components of effectDistance. (2,-2) therefore gives a
									// half-transparent black border 2 units out on every diagonal.
									Outline.effectColor = new UnityEngine.Color(0,0,0,0.5f);
									Outline.effectDistance = new UnityEngine.Vector2(2,(-2));
									Outline.useGraphicAlpha = true;
									Outline.useGUILayout = true;
									// A right-middle pivot paired with MiddleRight text alignment
									// keeps the number tied to the side that faces the icon.
									LabelRectTransform.pivot = new UnityEngine.Vector2(1,0.5f);
									LabelRectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									LabelRectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									LabelRectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									LabelRectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									LabelRectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									LabelRectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									LabelRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									LabelRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
									CanvasRenderer2.isMask = false;
									Image.sprite = this.GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.MgGoalkeeperIconPuckHd);
									// With Type.Simple, the fill method, amount, direction and
									// origin are inert; they only take effect for Type.Filled.
									Image.type = UnityEngine.UI.Image.Type.Simple;
									Image.preserveAspect = false;
									Image.fillCenter = true;
									Image.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
									Image.fillAmount = 1;
									Image.fillClockwise = true;
									Image.fillOrigin = 0;
									// An eventAlphaThreshold of 1 sets the alpha hit-test minimum
									// to 0, so every pixel of the icon's rect, transparent or not,
									// can receive pointer events.
									Image.eventAlphaThreshold = 1;
									Image.maskable = true;
									Image.useGUILayout = true;
									LayoutElement.ignoreLayout = false;
									LayoutElement.minWidth = -1;
									LayoutElement.minHeight = -1;
									// Preferred 100 by 100 is the only size this element requests.
									// Minimum and flexible stay at -1, which leaves them unset, so
									// the icon claims no extra space from the group.
									LayoutElement.preferredWidth = 100;
									LayoutElement.preferredHeight = 100;
									LayoutElement.flexibleWidth = -1;
									LayoutElement.flexibleHeight = -1;
									LayoutElement.useGUILayout = true;
									IconRectTransform.pivot = new UnityEngine.Vector2(0.5f,0.5f);
									IconRectTransform.anchorMax = new UnityEngine.Vector2(0,0);
									IconRectTransform.anchorMin = new UnityEngine.Vector2(0,0);
									IconRectTransform.offsetMax = new UnityEngine.Vector2(0,0);
									IconRectTransform.offsetMin = new UnityEngine.Vector2(0,0);
									IconRectTransform.sizeDelta = new UnityEngine.Vector2(0,0);
									IconRectTransform.anchoredPosition = new UnityEngine.Vector2(0,0);
									IconRectTransform.anchoredPosition3D = new UnityEngine.Vector3(0,0,0);
									IconRectTransform.localScale =new UnityEngine.Vector3(1,1,1);
						// Runs after every view model field and child component is set, so the
						// post-awake step works on the finished row.
						GUIViewModel.CallPostAwake();

		}
}
}
