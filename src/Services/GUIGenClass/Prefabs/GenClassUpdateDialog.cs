/*
 * Builds the UI hierarchy for the new-version dialog in code rather than loading it from a scene.
 * BuildInitial creates the bare root object, and BuildHierarchy then fills it in. It adds a
 * dimming screen blocker and a fixed 800×500 content panel holding a sliced background, a frame, a
 * message, an action button with a label, and a close button on a rim. Components are fetched up
 * front, then wired and laid out. The view model on the root receives references to the blocker,
 * the content and the close rim, and its CallPostAwake runs last, once the tree is complete.
 */
namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// Derives from GenClassTextPrefab, which supplies the gameobject field and the GetSprite and
	/// LoadAsset helpers used during the build.
	/// </summary>
	public class GenClassUpdateDialog : GenClassTextPrefab
	{
		public GenClassUpdateDialog()
		{
		}

		/// <summary>
		/// Only creates the root object and stores it in the inherited gameobject field. This must
		/// run before BuildHierarchy, which reads gameobject right away and would fail on an unset
		/// root.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new UnityEngine.GameObject( "updateDialog" );
		}

		/// <summary>
		/// Runs in three phases: create every child and fetch its components, wire the buttons and
		/// the view model, then set each object's visuals and RectTransform. The component locals
		/// must stay in scope for the later phases, so the method stays in one piece.
		/// </summary>
		public override void BuildHierarchy()
		{
			// GetOrSet returns a component of the requested type for the given object, so each
			// local below is a live component that later steps configure.
			UpdateViewModel updateViewModel = TalriTec.Utils.GameObjectUtils.GetOrSet<UpdateViewModel>(gameobject);
			UnityEngine.RectTransform rt_updateDialog = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			
			// Is parented straight to the root, not to content, so it can cover the whole parent
			// area while content stays a fixed-size panel.
			UnityEngine.GameObject screenBlocker = new UnityEngine.GameObject( "screenBlocker" );
			screenBlocker.layer = 0;
			screenBlocker.transform.parent = gameobject.transform;
			
			UnityEngine.CanvasRenderer cr_screenBlocker = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(screenBlocker);
			UnityEngine.UI.Image img_screenBlocker = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(screenBlocker);
			UnityEngine.CanvasGroup cg_screenBlocker = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasGroup>(screenBlocker);
			UnityEngine.RectTransform rt_screenBlocker = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(screenBlocker);
			
			// Groups everything visible in the dialog under one object. Hiding or showing content
			// toggles the panel and all its children together.
			UnityEngine.GameObject content = new UnityEngine.GameObject( "content" );
			content.layer = 5;
			content.transform.parent = gameobject.transform;
			
			UnityEngine.RectTransform rt_content = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(content);
			
			// Children are added in draw order. Unity UI draws later siblings on top, so
			// background comes first, then frame, text and the buttons above them.
			UnityEngine.GameObject background = new UnityEngine.GameObject( "background" );
			background.layer = 5;
			background.transform.parent = content.transform;
			
			UnityEngine.CanvasRenderer cr_background = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(background);
			UnityEngine.UI.Image img_background = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(background);
			UnityEngine.RectTransform rt_background = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(background);
			
			UnityEngine.GameObject frame = new UnityEngine.GameObject( "frame" );
			frame.layer = 5;
			frame.transform.parent = content.transform;
			
			UnityEngine.CanvasRenderer cr_frame = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(frame);
			UnityEngine.UI.Image img_frame = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(frame);
			UnityEngine.RectTransform rt_frame = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(frame);
			
			// Is on layer 0, unlike its layer 5 siblings. Layers are set explicitly on every
			// child.
			UnityEngine.GameObject text = new UnityEngine.GameObject( "text" );
			text.layer = 0;
			text.transform.parent = content.transform;
			
			UnityEngine.CanvasRenderer cr_text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(text);
			UnityEngine.UI.Text txt_text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(text);
			UnityEngine.RectTransform rt_text = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(text);
			
			// Gets an Image and a Button on the same object. The Button is later pointed at this
			// Image, so tint transitions recolor the green button sprite.
			UnityEngine.GameObject bankButton = new UnityEngine.GameObject( "bankButton" );
			bankButton.layer = 0;
			bankButton.transform.parent = content.transform;
			
			UnityEngine.CanvasRenderer cr_bankButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(bankButton);
			UnityEngine.UI.Image img_bankButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(bankButton);
			UnityEngine.UI.Button btn_bankButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(bankButton);
			UnityEngine.RectTransform rt_bankButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(bankButton);
			

			// Is a child of bankButton, so the label is laid out inside the button's rect and
			// moves and scales with it.
			UnityEngine.GameObject priceText = new UnityEngine.GameObject( "priceText" );
			priceText.layer = 0;
			priceText.transform.parent = bankButton.transform;
			
			UnityEngine.CanvasRenderer cr_priceText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(priceText);
			UnityEngine.UI.Text txt_priceText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(priceText);
			UnityEngine.UI.Outline ol_priceText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(priceText);
			UnityEngine.RectTransform rt_priceText = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(priceText);
			
			// The close control has two levels: this rim image, and the actual Button nested
			// inside it.
			UnityEngine.GameObject closeButtonBack = new UnityEngine.GameObject( "closeButtonBack" );
			closeButtonBack.layer = 5;
			closeButtonBack.transform.parent = content.transform;
			
			UnityEngine.CanvasRenderer cr_closeButtonBack = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(closeButtonBack);
			UnityEngine.UI.Image img_closeButtonBack = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(closeButtonBack);
			UnityEngine.RectTransform rt_closeButtonBack = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(closeButtonBack);
			

			// The clickable close Button sits inside the rim and is centered in it further down.
			UnityEngine.GameObject closeButton = new UnityEngine.GameObject( "closeButton" );
			closeButton.layer = 5;
			closeButton.transform.parent = closeButtonBack.transform;
			
			UnityEngine.CanvasRenderer cr_closeButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(closeButton);
			UnityEngine.UI.Image img_closeButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(closeButton);
			UnityEngine.UI.Button btn_closeButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(closeButton);
			UnityEngine.RectTransform rt_closeButton = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(closeButton);
			

			((UnityEngine.UI.Selectable)btn_bankButton).targetGraphic = (UnityEngine.UI.Graphic)img_bankButton;
			((UnityEngine.UI.Selectable)btn_bankButton).image = img_bankButton;
			((UnityEngine.UI.Selectable)btn_closeButton).targetGraphic = (UnityEngine.UI.Graphic)img_closeButton;
			((UnityEngine.UI.Selectable)btn_closeButton).image = img_closeButton;
			

			
			// The view model's closeButton gets the rim object closeButtonBack, not the nested
			// Button object. Code that reads this field receives the outer object.
			updateViewModel.closeButton = closeButtonBack;
			updateViewModel.screenBlocker = screenBlocker;
			updateViewModel.content = content;
			// Both flags are set to false for this dialog. What they control is up to
			// UpdateViewModel.
			updateViewModel.isModal = false;
			updateViewModel.dontShowSmartphoneWhenClosed = false;
			
			// Stretches the root to fill its parent: anchors at 0..1 with zero offsets. The
			// RectTransform values in this method are written in a fixed order, and sizeDelta and
			// anchoredPosition come after the offsets. A later write overrides an earlier one, so
			// a changed offset must get matching sizeDelta and anchoredPosition values too.
			rt_updateDialog.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_updateDialog.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_updateDialog.anchorMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_updateDialog.offsetMax = new UnityEngine.Vector2((float)0,(float)0);
			rt_updateDialog.offsetMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_updateDialog.sizeDelta = new UnityEngine.Vector2((float)0,(float)0);
			rt_updateDialog.anchoredPosition = new UnityEngine.Vector2((float)0,(float)0);
			rt_updateDialog.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)0,(float)0);
			// Setting transform.parent keeps world scale, so a scaled parent would alter local
			// scale. Resetting localScale to 1 here, and on each child, undoes that.
			rt_updateDialog.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			// The blocker starts inactive, and content does too below. The dialog is therefore
			// invisible when built until something activates those objects.
			screenBlocker.SetActive(false);
			cr_screenBlocker.isMask = false;
			// The tag is assigned three times with the same value. The last assignment decides the
			// result.
			screenBlocker.tag = "UnblockableUi";
			img_screenBlocker.type = UnityEngine.UI.Image.Type.Simple;
			img_screenBlocker.preserveAspect = false;
			img_screenBlocker.fillCenter = true;
			// Fill settings only take effect for Image.Type.Filled. With Simple or Sliced, as on
			// every image here, they have no visible effect.
			img_screenBlocker.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_screenBlocker.fillAmount = (float)1;
			img_screenBlocker.fillClockwise = true;
			img_screenBlocker.fillOrigin = 0;
			// eventAlphaThreshold is one minus alphaHitTestMinimumThreshold. A value of 1 means a
			// threshold of 0, so the whole rect takes raycast hits, even its transparent pixels.
			img_screenBlocker.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_screenBlocker).maskable = true;
			// With no sprite set, the Image draws a plain rect in this color, which is black at
			// about half opacity and dims whatever lies behind the dialog.
			img_screenBlocker.color = new UnityEngine.Color((float)0,(float)0,(float)0,(float)0.5058824);
			((UnityEngine.MonoBehaviour)img_screenBlocker).useGUILayout = true;
			screenBlocker.tag = "UnblockableUi";
			// The CanvasGroup turns off interactable and blocksRaycasts for the blocker's
			// graphics. While that holds, the dim overlay does not catch clicks, even though its
			// Image covers the screen.
			cg_screenBlocker.alpha = (float)1;
			cg_screenBlocker.interactable = false;
			cg_screenBlocker.blocksRaycasts = false;
			cg_screenBlocker.ignoreParentGroups = false;
			screenBlocker.tag = "UnblockableUi";
			
			rt_screenBlocker.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_screenBlocker.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_screenBlocker.anchorMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_screenBlocker.offsetMax = new UnityEngine.Vector2((float)0,(float)0);
			// Stretches to the parent but extends one unit below it. offsetMin.y is -1, so
			// sizeDelta.y is 0 - (-1) = 1, and the center shifts by half that to
			// anchoredPosition.y -0.5.
			rt_screenBlocker.offsetMin = new UnityEngine.Vector2((float)0,(float)-1);
			rt_screenBlocker.sizeDelta = new UnityEngine.Vector2((float)0,(float)1);
			rt_screenBlocker.anchoredPosition = new UnityEngine.Vector2((float)0,(float)-0.5);
			rt_screenBlocker.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)-0.5,(float)0);
			rt_screenBlocker.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			content.SetActive(false);
			
			// Centered point anchors with offsets ±400 by ±250 give a fixed 800×500 panel at the
			// parent's center. That is sizeDelta (800, 500) and anchoredPosition (0, 0), and it
			// does not scale with the screen.
			rt_content.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_content.anchorMax = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_content.anchorMin = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_content.offsetMax = new UnityEngine.Vector2((float)400,(float)250);
			rt_content.offsetMin = new UnityEngine.Vector2((float)-400,(float)-250);
			rt_content.sizeDelta = new UnityEngine.Vector2((float)800,(float)500);
			rt_content.anchoredPosition = new UnityEngine.Vector2((float)0,(float)0);
			rt_content.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)0,(float)0);
			rt_content.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			cr_background.isMask = false;
			img_background.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBack9SliceHd);
			// Sliced uses the sprite's borders, so the nine-slice panel stretches to the content
			// size while its corners stay undistorted. The frame and the bank button use the same
			// mode.
			img_background.type = UnityEngine.UI.Image.Type.Sliced;
			img_background.preserveAspect = false;
			img_background.fillCenter = true;
			img_background.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_background.fillAmount = (float)1;
			img_background.fillClockwise = true;
			img_background.fillOrigin = 0;
			img_background.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_background).maskable = true;
			((UnityEngine.MonoBehaviour)img_background).useGUILayout = true;
			
			// The background is inset inside content. offsetMin (21.55, 11.70) and offsetMax
			// (-20.95, 0) give sizeDelta (-20.95-21.55, 0-11.70) = (-42.5, -11.70). The center
			// sits at their midpoint, (0.30, 5.85).
			rt_background.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_background.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_background.anchorMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_background.offsetMax = new UnityEngine.Vector2(-20.95001f,(float)0);
			rt_background.offsetMin = new UnityEngine.Vector2((float)21.54999,(float)11.69998);
			rt_background.sizeDelta = new UnityEngine.Vector2(-42.5f,-11.69998f);
			rt_background.anchoredPosition = new UnityEngine.Vector2((float)0.2999878,(float)5.849991);
			rt_background.anchoredPosition3D = new UnityEngine.Vector3((float)0.2999878,(float)5.849991,(float)0);
			rt_background.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			cr_frame.isMask = false;
			img_frame.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopClothFrame9SliceHd);
			img_frame.type = UnityEngine.UI.Image.Type.Sliced;
			img_frame.preserveAspect = false;
			img_frame.fillCenter = true;
			img_frame.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_frame.fillAmount = (float)1;
			img_frame.fillClockwise = true;
			img_frame.fillOrigin = 0;
			img_frame.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_frame).maskable = true;
			((UnityEngine.MonoBehaviour)img_frame).useGUILayout = true;
			
			// The frame fills content exactly and draws after the background, so it overlays the
			// background's inset edges.
			rt_frame.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_frame.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_frame.anchorMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_frame.offsetMax = new UnityEngine.Vector2((float)0,(float)0);
			rt_frame.offsetMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_frame.sizeDelta = new UnityEngine.Vector2((float)0,(float)0);
			rt_frame.anchoredPosition = new UnityEngine.Vector2((float)0,(float)0);
			rt_frame.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)0,(float)0);
			rt_frame.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			cr_text.isMask = false;
			// LoadAsset loads the font by this path. The message says a new version of the game is
			// available.
			txt_text.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
			txt_text.text = "Доступна новая версия игры!";
			txt_text.supportRichText = true;
			// Best fit is off, so resizeTextMinSize and resizeTextMaxSize are not applied. The
			// fixed fontSize of 48 is used as is.
			txt_text.resizeTextForBestFit = false;
			txt_text.resizeTextMinSize = 10;
			txt_text.resizeTextMaxSize = 40;
			txt_text.alignment = UnityEngine.TextAnchor.MiddleCenter;
			txt_text.fontSize = 48;
			// Lines wrap to the box width, and whatever exceeds its height is cut off, not
			// overflowed. A longer message needs a taller rect or a smaller font.
			txt_text.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			txt_text.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			txt_text.lineSpacing = (float)1;
			txt_text.fontStyle = UnityEngine.FontStyle.Normal;
			((UnityEngine.UI.MaskableGraphic)txt_text).maskable = true;
			((UnityEngine.MonoBehaviour)txt_text).useGUILayout = true;
			
			// The text box sits in the upper half of the panel. y runs from 0.5 to 155.5, giving
			// height 155 and center 78. x runs from -325.38 to 325.97, giving width 651.35 and
			// center about 0.3.
			rt_text.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_text.anchorMax = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_text.anchorMin = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_text.offsetMax = new UnityEngine.Vector2((float)325.9749,(float)155.5);
			rt_text.offsetMin = new UnityEngine.Vector2(-325.3751f,(float)0.5);
			rt_text.sizeDelta = new UnityEngine.Vector2((float)651.35,(float)155);
			rt_text.anchoredPosition = new UnityEngine.Vector2((float)0.29987,(float)78);
			rt_text.anchoredPosition3D = new UnityEngine.Vector3((float)0.29987,(float)78,(float)0);
			rt_text.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			// The image and button are set up next. With ColorTint, Unity multiplies each
			// ColorBlock color by colorMultiplier 2. The normal color of 0.502 grey therefore
			// tints at about 1.0, which is the sprite unchanged. Pressed gives about 0.69 grey,
			// and disabled about 0.5 grey.
			cr_bankButton.isMask = false;
			img_bankButton.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopButtonGreen3SliceHd);
			img_bankButton.type = UnityEngine.UI.Image.Type.Sliced;
			img_bankButton.preserveAspect = false;
			img_bankButton.fillCenter = true;
			img_bankButton.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_bankButton.fillAmount = (float)1;
			img_bankButton.fillClockwise = true;
			img_bankButton.fillOrigin = 0;
			img_bankButton.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_bankButton).maskable = true;
			((UnityEngine.MonoBehaviour)img_bankButton).useGUILayout = true;
			((UnityEngine.UI.Selectable)btn_bankButton).transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			((UnityEngine.UI.Selectable)btn_bankButton).colors = new UnityEngine.UI.ColorBlock
																	 {
																		 disabledColor = new UnityEngine.Color(0.2509804f, 0.2509804f, 0.2509804f, 0.5019608f),
																		 highlightedColor = new UnityEngine.Color(0.5019608f, 0.5019608f, 0.5019608f, 0.6980392f),
																		 normalColor = new UnityEngine.Color(0.5019608f, 0.5019608f, 0.5019608f, 0.5019608f),
																		 pressedColor = new UnityEngine.Color(0.345098f, 0.345098f, 0.345098f, 0.6980392f),
																		 colorMultiplier = 2f,
																	 };
			((UnityEngine.UI.Selectable)btn_bankButton).interactable = true;
			((UnityEngine.MonoBehaviour)btn_bankButton).useGUILayout = true;
			
			// The button sits in the lower half of the panel. y runs from -166 to -78, giving
			// height 88 and center -122. x runs from -222.7 to 223.3, giving width 446.
			rt_bankButton.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_bankButton.anchorMax = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_bankButton.anchorMin = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_bankButton.offsetMax = new UnityEngine.Vector2((float)223.3,-78);
			rt_bankButton.offsetMin = new UnityEngine.Vector2(-222.7f,-166);
			rt_bankButton.sizeDelta = new UnityEngine.Vector2((float)446,(float)88);
			rt_bankButton.anchoredPosition = new UnityEngine.Vector2((float)0.30005,-122);
			rt_bankButton.anchoredPosition3D = new UnityEngine.Vector3((float)0.30005,-122,(float)0);
			// localScale shrinks the button and its label uniformly to about 97%. Because this is
			// scale and not size, the label's rect still reads 446×88 in local units.
			rt_bankButton.localScale = new UnityEngine.Vector3((float)0.969322,(float)0.969322,(float)0.969322);
			
			cr_priceText.isMask = false;
			// The button label reads "update". Its rect stretches to fill the button, and it is
			// centered, bold, size 42.
			txt_priceText.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/PTSansCations");
			txt_priceText.text = "Обновить";
			txt_priceText.supportRichText = true;
			txt_priceText.resizeTextForBestFit = false;
			txt_priceText.resizeTextMinSize = 10;
			txt_priceText.resizeTextMaxSize = 40;
			txt_priceText.alignment = UnityEngine.TextAnchor.MiddleCenter;
			txt_priceText.fontSize = 42;
			txt_priceText.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			txt_priceText.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
			txt_priceText.lineSpacing = (float)1;
			txt_priceText.fontStyle = UnityEngine.FontStyle.Bold;
			((UnityEngine.UI.MaskableGraphic)txt_priceText).maskable = true;
			((UnityEngine.MonoBehaviour)txt_priceText).useGUILayout = true;
			
			// The Outline draws a black copy of the label offset by (2, -2), which is right and
			// down. useGraphicAlpha multiplies the outline's alpha by the text's own alpha.
			ol_priceText.effectColor = new UnityEngine.Color((float)0, (float)0, (float)0, (float)1);
			ol_priceText.effectDistance = new UnityEngine.Vector2((float)2,(float)-2);
			ol_priceText.useGraphicAlpha = true;
			((UnityEngine.MonoBehaviour)ol_priceText).useGUILayout = true;
			
			// Zero offsets with 0..1 anchors make the label exactly cover bankButton's rect.
			rt_priceText.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_priceText.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_priceText.anchorMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_priceText.offsetMax = new UnityEngine.Vector2((float)0,(float)0);
			rt_priceText.offsetMin = new UnityEngine.Vector2((float)0,(float)0);
			rt_priceText.sizeDelta = new UnityEngine.Vector2((float)0,(float)0);
			rt_priceText.anchoredPosition = new UnityEngine.Vector2((float)0,(float)0);
			rt_priceText.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)0,(float)0);
			rt_priceText.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			cr_closeButtonBack.isMask = false;
			img_closeButtonBack.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBtnRimHd);
			img_closeButtonBack.type = UnityEngine.UI.Image.Type.Simple;
			// preserveAspect keeps the rim sprite's proportions inside its square 131×131 rect.
			img_closeButtonBack.preserveAspect = true;
			img_closeButtonBack.fillCenter = true;
			img_closeButtonBack.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_closeButtonBack.fillAmount = (float)1;
			img_closeButtonBack.fillClockwise = true;
			img_closeButtonBack.fillOrigin = 0;
			img_closeButtonBack.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_closeButtonBack).maskable = true;
			((UnityEngine.MonoBehaviour)img_closeButtonBack).useGUILayout = true;
			
			// Pivot and anchors are both at content's top-right corner. offsetMax (40, 40) and
			// offsetMin (-91, -91) make a 131×131 square that extends 40 units past the panel's
			// top and right edges.
			rt_closeButtonBack.pivot = new UnityEngine.Vector2((float)1,(float)1);
			rt_closeButtonBack.anchorMax = new UnityEngine.Vector2((float)1,(float)1);
			rt_closeButtonBack.anchorMin = new UnityEngine.Vector2((float)1,(float)1);
			rt_closeButtonBack.offsetMax = new UnityEngine.Vector2((float)40,(float)40);
			rt_closeButtonBack.offsetMin = new UnityEngine.Vector2(-91,-91);
			rt_closeButtonBack.sizeDelta = new UnityEngine.Vector2((float)131,(float)131);
			rt_closeButtonBack.anchoredPosition = new UnityEngine.Vector2((float)40,(float)40);
			rt_closeButtonBack.anchoredPosition3D = new UnityEngine.Vector3((float)40,(float)40,(float)0);
			rt_closeButtonBack.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			
			cr_closeButton.isMask = false;
			// The inner close image shows the close sprite. The Button set up below tints it.
			img_closeButton.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBtnCloseHd);
			img_closeButton.type = UnityEngine.UI.Image.Type.Simple;
			img_closeButton.preserveAspect = false;
			img_closeButton.fillCenter = true;
			img_closeButton.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			img_closeButton.fillAmount = (float)1;
			img_closeButton.fillClockwise = true;
			img_closeButton.fillOrigin = 0;
			img_closeButton.eventAlphaThreshold = (float)1;
			((UnityEngine.UI.MaskableGraphic)img_closeButton).maskable = true;
			((UnityEngine.MonoBehaviour)img_closeButton).useGUILayout = true;
			((UnityEngine.UI.Selectable)btn_closeButton).transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			((UnityEngine.UI.Selectable)btn_closeButton).colors = new UnityEngine.UI.ColorBlock
																	 {
																		 disabledColor = new UnityEngine.Color((float)0.2509804,(float)0.2509804,(float)0.2509804,(float)0.5019608),
																		 highlightedColor = new UnityEngine.Color((float)0.5019608,(float)0.5019608,(float)0.5019608,(float)0.6980392),
																		 normalColor = new UnityEngine.Color((float)0.5019608,(float)0.5019608,(float)0.5019608,(float)0.5019608),
																		 pressedColor = new UnityEngine.Color((float)0.345098,(float)0.345098,(float)0.345098,(float)0.6980392),
																		 colorMultiplier = 2f,
																	 };
			((UnityEngine.UI.Selectable)btn_closeButton).interactable = true;
			((UnityEngine.MonoBehaviour)btn_closeButton).useGUILayout = true;
			
			// The close button is centered in the rim. Offsets ±52 by ±51.5 give 104×103, about 27
			// units smaller than the 131-unit rim on each axis.
			rt_closeButton.pivot = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_closeButton.anchorMax = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_closeButton.anchorMin = new UnityEngine.Vector2((float)0.5,(float)0.5);
			rt_closeButton.offsetMax = new UnityEngine.Vector2((float)52,(float)51.5);
			rt_closeButton.offsetMin = new UnityEngine.Vector2(-52,-51.5f);
			rt_closeButton.sizeDelta = new UnityEngine.Vector2((float)104,(float)103);
			rt_closeButton.anchoredPosition = new UnityEngine.Vector2((float)0,(float)0);
			rt_closeButton.anchoredPosition3D = new UnityEngine.Vector3((float)0,(float)0,(float)0);
			rt_closeButton.localScale = new UnityEngine.Vector3((float)1,(float)1,(float)1);
			

			// Runs after every component, reference and layout value is set, so the view model's
			// post-awake logic sees the finished hierarchy, including the inactive blocker and
			// content. Moving this call earlier would hand it unset fields.
			updateViewModel.CallPostAwake();
		}
	}
}
