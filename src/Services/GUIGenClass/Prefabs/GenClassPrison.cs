/*
 * Builds a full-screen penalty popup: a UI hierarchy whose root holds a Prison script, with a
 * hidden "content" subtree made of a dimming blocker and a centred popup showing a message, a
 * support ID, a penalty-time label with a timer, and a support button. BuildInitial creates the
 * root object, and BuildHierarchy then fills it in. BuildHierarchy runs in two phases: it first
 * creates and parents every child and fetches its components, then assigns script references and
 * layout, image and text values. It ends with CallPostAwake, after every reference and value has
 * been set.
 */
namespace Services.GUIGenClass.Prefabs
{
	/// <summary>
	/// Prefab builder for the penalty popup; it relies on the inherited gameobject field and on the
	/// inherited GetSprite and LoadAsset helpers.
	/// </summary>
	public class GenClassPrison:GenClassTextPrefab
	{
		public GenClassPrison()
		{
		}
		
		/// <summary>
		/// Only creates and names the root object; BuildHierarchy reads gameobject without a null
		/// check, so this must run first. No layer is set on the root here, unlike the children.
		/// </summary>
		public override void BuildInitial()
		{
			gameobject = new UnityEngine.GameObject("prison");
		}
		
		/// <summary>
		/// The component references taken in the first phase are the same instances written in the
		/// second, so each variable name must stay paired with its own object (for example,
		/// textRef9 belongs to "SupportId", not to "Message").
		/// </summary>
		public override void BuildHierarchy()
		{

		// Monobehaviour Component Range
		var scriptRef0 = TalriTec.Utils.GameObjectUtils.GetOrSet<global::Prison>(gameobject);
			// Rect Transform Component Range
			var rectTransformRef0 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
			// Child "content"
			
			var gameObjectRef1 = new UnityEngine.GameObject("content");
			gameObjectRef1.layer = 5; /* UI */;
			// Assigning transform.parent keeps the child's world pose, but the local anchors,
			// offsets and scale assigned later in this method overwrite it, so the final placement
			// comes only from those later assignments.
			gameObjectRef1.transform.parent = gameobject.transform;
			// "content" is the single subtree the Prison script receives as its content field, and
			// it starts inactive; every visible element is built below it.
			var rectTransformRef1 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef1);
			// Child "Blocker"
			
			var gameObjectRef2 = new UnityEngine.GameObject("Blocker");
			gameObjectRef2.layer = 5; /* UI */;
			gameObjectRef2.transform.parent = gameObjectRef1.transform;
			// Blocker carries an Image and a Button on the same object, so the button's click
			// target is that full-screen image.
			var canvasRendererRef2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef2);
			var imageRef2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObjectRef2);
			var buttonRef6 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(gameObjectRef2);
			var rectTransformRef2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef2);
			// Child "Popup"
			
			var gameObjectRef3 = new UnityEngine.GameObject("Popup");
			gameObjectRef3.layer = 5; /* UI */;
			// Popup is parented after Blocker under the same parent, so Unity UI draws it on top
			// of the blocker, since later siblings render above earlier ones.
			gameObjectRef3.transform.parent = gameObjectRef1.transform;
			var rectTransformRef3 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef3);
			// Child "Back"
			
			var gameObjectRef4 = new UnityEngine.GameObject("Back");
			gameObjectRef4.layer = 5; /* UI */;
			// Back, Back2 and Back3 share the Popup as parent and render in creation order, with
			// Inner created last so its texts and button draw above all three.
			gameObjectRef4.transform.parent = gameObjectRef3.transform;
			var canvasRendererRef4 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef4);
			var imageRef4 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObjectRef4);
			var rectTransformRef4 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef4);
			// Child "Back2"
			
			var gameObjectRef5 = new UnityEngine.GameObject("Back2");
			gameObjectRef5.layer = 5; /* UI */;
			gameObjectRef5.transform.parent = gameObjectRef3.transform;
			// Back2 uses a Simple image rather than a Sliced one, so its sprite is stretched whole
			// over the popup instead of being nine-sliced.
			var canvasRendererRef5 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef5);
			var imageRef5 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObjectRef5);
			var rectTransformRef5 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef5);
			// Child "Back3"
			
			var gameObjectRef6 = new UnityEngine.GameObject("Back3");
			gameObjectRef6.layer = 5; /* UI */;
			gameObjectRef6.transform.parent = gameObjectRef3.transform;
			var canvasRendererRef6 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef6);
			var imageRef6 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObjectRef6);
			var rectTransformRef6 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef6);
		// Child "Inner"
			
			var gameObjectRef7 = new UnityEngine.GameObject("Inner");
			gameObjectRef7.layer = 5; /* UI */;
			// Inner holds no graphic; it only defines the inset area that the message, labels and
			// support row divide up by anchors.
			gameObjectRef7.transform.parent = gameObjectRef3.transform;
			var rectTransformRef7 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef7);
		// Child "Message"
			
			var gameObjectRef8 = new UnityEngine.GameObject("Message");
			gameObjectRef8.layer = 5; /* UI */;
			// Each text object gets a Text plus an Outline on the same object, so the outline
			// follows that text's glyphs.
			gameObjectRef8.transform.parent = gameObjectRef7.transform;
			var canvasRendererRef8 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef8);
			var textRef8 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(gameObjectRef8);
			var outlineRef9 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(gameObjectRef8);
			var rectTransformRef8 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef8);
		// Child "SupportId"
			
			var gameObjectRef10 = new UnityEngine.GameObject("SupportId");
			gameObjectRef10.layer = 5; /* UI */;
			gameObjectRef10.transform.parent = gameObjectRef7.transform;
			var canvasRendererRef10 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef10);
			var textRef9 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(gameObjectRef10);
			var outlineRef11 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(gameObjectRef10);
			var rectTransformRef9 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef10);
		// Child "Fine"
			
			var gameObjectRef11 = new UnityEngine.GameObject("Fine");
			gameObjectRef11.layer = 5; /* UI */;
			gameObjectRef11.transform.parent = gameObjectRef7.transform;
			var canvasRendererRef11 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef11);
			var textRef10 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(gameObjectRef11);
			var outlineRef13 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(gameObjectRef11);
			var rectTransformRef10 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef11);
		// Child "Timer"
			
			var gameObjectRef12 = new UnityEngine.GameObject("Timer");
			gameObjectRef12.layer = 5; /* UI */;
			gameObjectRef12.transform.parent = gameObjectRef7.transform;
			var canvasRendererRef12 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef12);
			var textRef11 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(gameObjectRef12);
			var outlineRef14 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(gameObjectRef12);
			var rectTransformRef11 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef12);
		// Child "Support"
			
			var gameObjectRef13 = new UnityEngine.GameObject("Support");
			gameObjectRef13.layer = 5; /* UI */;
			// Support is a plain layout band that only positions the button inside it.
			gameObjectRef13.transform.parent = gameObjectRef7.transform;
			var rectTransformRef12 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef13);
		// Child "Button"
			
			var gameObjectRef14 = new UnityEngine.GameObject("Button");
			gameObjectRef14.layer = 5; /* UI */;
			// This Button is the one the script receives as supportButton; its own Image serves as
			// the click target.
			gameObjectRef14.transform.parent = gameObjectRef13.transform;
			var canvasRendererRef14 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef14);
			var imageRef14 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameObjectRef14);
			var buttonRef7 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(gameObjectRef14);
			var rectTransformRef13 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef14);
		// Child "Text"
			
			var gameObjectRef15 = new UnityEngine.GameObject("Text");
			gameObjectRef15.layer = 5; /* UI */;
			// The label is a child of the button, so it moves with the button and fills its rect.
			gameObjectRef15.transform.parent = gameObjectRef14.transform;
			var canvasRendererRef15 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameObjectRef15);
			var textRef12 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(gameObjectRef15);
			var outlineRef16 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(gameObjectRef15);
			var rectTransformRef14 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameObjectRef15);
			// Assign Variables
			scriptRef0.message = textRef8;
			// These assignments hand the script its message, timer, button and support-ID
			// components; the texts written later in this method are only their starting values.
			scriptRef0.timer = textRef11;
			scriptRef0.supportButton = buttonRef7;
			scriptRef0.supportId = textRef9;
			// Both buttons point targetGraphic and image at their own Image, which is the graphic
			// a ColorTint transition tints.
			buttonRef6.targetGraphic = imageRef2;
			buttonRef6.image = imageRef2;
			buttonRef7.targetGraphic = imageRef14;
			buttonRef7.image = imageRef14;
			// The script gets the inactive content object, while the root it sits on stays active.
			scriptRef0.content = gameObjectRef1;
			// Both flags are set to false explicitly rather than left to the script's field
			// defaults.
			scriptRef0.isModal = false;
			scriptRef0.dontShowSmartphoneWhenClosed = false;
			// The root fills its parent: anchors 0..1 with zero offsets. In Unity,
			// offsetMin/offsetMax, sizeDelta and anchoredPosition are linked views of one rect,
			// and the later sizeDelta and anchoredPosition writes win, so edit all of them
			// together.
			rectTransformRef0.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef0.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef0.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef0.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef0.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef0.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef0.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef0.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef0.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// The popup starts hidden, so nothing shows until content is activated.
			gameObjectRef1.SetActive(false);
			rectTransformRef1.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef1.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef1.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef1.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef1.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef1.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef1.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef1.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef1.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// No sprite is assigned, so the Image draws a flat colour: black at alpha 0.9019608,
			// roughly 90% opaque, over the whole content area.
			canvasRendererRef2.isMask = false;
			// The fill settings only take effect for Image.Type.Filled; with Sliced or Simple they
			// are stored but do not change the drawing.
			imageRef2.type = UnityEngine.UI.Image.Type.Sliced;
			imageRef2.preserveAspect = false;
			imageRef2.fillCenter = true;
			imageRef2.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			imageRef2.fillAmount = 1f;
			imageRef2.fillClockwise = true;
			imageRef2.fillOrigin = 0;
			imageRef2.eventAlphaThreshold = 1f;
			imageRef2.maskable = true;
			imageRef2.color = new UnityEngine.Color(0f, 0f, 0f, 0.9019608f);
			imageRef2.useGUILayout = true;
			// Transition None means the blocker shows no visual change on hover or press.
			buttonRef6.transition = UnityEngine.UI.Selectable.Transition.None;
			buttonRef6.interactable = true;
			buttonRef6.useGUILayout = true;
			rectTransformRef2.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef2.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef2.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef2.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef2.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef2.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef2.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef2.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef2.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// Worked rect for the centre-anchored Popup: sizeDelta 1500x1200 with pivot 0.5 and
			// anchoredPosition (0,-50) gives offsetMin (0-750, -50-600) = (-750,-650) and
			// offsetMax (750,550). This matches the explicit offsets, so the popup sits 50 units
			// below centre.
			rectTransformRef3.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef3.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef3.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef3.offsetMax = new UnityEngine.Vector2(750f, 550f);
			rectTransformRef3.offsetMin = new UnityEngine.Vector2(-750f, -650f);
			rectTransformRef3.sizeDelta = new UnityEngine.Vector2(1500f, 1200f);
			rectTransformRef3.anchoredPosition = new UnityEngine.Vector2(0f, -50f);
			rectTransformRef3.anchoredPosition3D = new UnityEngine.Vector3(0f, -50f, 0f);
			rectTransformRef3.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef4.isMask = false;
			// The sprite comes from the inherited GetSprite helper, keyed by an atlas enum value;
			// Sliced keeps its borders unscaled as the rect grows.
			imageRef4.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopWindowBack9SliceHd);
			imageRef4.type = UnityEngine.UI.Image.Type.Sliced;
			imageRef4.preserveAspect = false;
			imageRef4.fillCenter = true;
			imageRef4.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			imageRef4.fillAmount = 1f;
			imageRef4.fillClockwise = true;
			imageRef4.fillOrigin = 0;
			imageRef4.eventAlphaThreshold = 1f;
			imageRef4.maskable = true;
			imageRef4.useGUILayout = true;
			rectTransformRef4.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef4.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef4.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef4.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef4.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef4.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef4.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef4.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef4.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef5.isMask = false;
			imageRef5.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.LevelupRaysQuarterHd);
			// Simple type means the sprite is drawn scaled to the whole rect, with no slicing.
			imageRef5.type = UnityEngine.UI.Image.Type.Simple;
			imageRef5.preserveAspect = false;
			imageRef5.fillCenter = true;
			imageRef5.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			imageRef5.fillAmount = 1f;
			imageRef5.fillClockwise = true;
			imageRef5.fillOrigin = 0;
			imageRef5.eventAlphaThreshold = 1f;
			imageRef5.maskable = true;
			imageRef5.useGUILayout = true;
			rectTransformRef5.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef5.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef5.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef5.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef5.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef5.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef5.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef5.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef5.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef6.isMask = false;
			imageRef6.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ShopClothFrame9SliceHd);
			imageRef6.type = UnityEngine.UI.Image.Type.Sliced;
			imageRef6.preserveAspect = false;
			imageRef6.fillCenter = true;
			imageRef6.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			imageRef6.fillAmount = 1f;
			imageRef6.fillClockwise = true;
			imageRef6.fillOrigin = 0;
			imageRef6.eventAlphaThreshold = 1f;
			imageRef6.maskable = true;
			imageRef6.useGUILayout = true;
			rectTransformRef6.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef6.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef6.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef6.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef6.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef6.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef6.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef6.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef6.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// Inner stretches with a 50-unit inset on every side: offsetMin (50,50) and offsetMax
			// (-50,-50) give sizeDelta (-100,-100), so in the 1500x1200 popup it measures
			// 1400x1100.
			rectTransformRef7.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef7.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef7.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef7.offsetMax = new UnityEngine.Vector2(-50f, -50f);
			rectTransformRef7.offsetMin = new UnityEngine.Vector2(50f, 50f);
			rectTransformRef7.sizeDelta = new UnityEngine.Vector2(-100f, -100f);
			rectTransformRef7.anchoredPosition = new UnityEngine.Vector2(-1.907349E-06f, 0f);
			rectTransformRef7.anchoredPosition3D = new UnityEngine.Vector3(-1.907349E-06f, 0f, 0f);
			rectTransformRef7.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef8.isMask = false;
			// All five texts load the same font through LoadAsset with the same path, so changing
			// the font means changing every one of these calls.
			textRef8.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/5UEB25Ji");
			// Default message text, in Russian, telling the player they were penalised and
			// pointing them to technical support; the script holds this Text as message.
			textRef8.text = "Уважаемый игрок! Ваш были наказаны за использование средств, позволяющих получить преимущество способами, не предусмотренными механикой игры. Если вы считаете, что наказание ошибочно, обратитесь в Службу технической поддержки";
			textRef8.supportRichText = true;
			// With best fit off, resizeTextMinSize and resizeTextMaxSize have no effect, and
			// fontSize 62 is used as given.
			textRef8.resizeTextForBestFit = false;
			textRef8.resizeTextMinSize = 10;
			textRef8.resizeTextMaxSize = 40;
			textRef8.alignment = UnityEngine.TextAnchor.MiddleCenter;
			textRef8.fontSize = 62;
			textRef8.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			// Vertical Overflow lets wrapped lines draw past the rect's top and bottom instead of
			// being cut, so a longer message can spill into neighbouring bands.
			textRef8.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			textRef8.lineSpacing = 1f;
			textRef8.fontStyle = UnityEngine.FontStyle.Normal;
			textRef8.maskable = true;
			textRef8.useGUILayout = true;
			// A black outline offset by (1,-1) around the glyphs; useGraphicAlpha makes it fade
			// along with the text's alpha.
			outlineRef9.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			outlineRef9.effectDistance = new UnityEngine.Vector2(1f, -1f);
			outlineRef9.useGraphicAlpha = true;
			outlineRef9.useGUILayout = true;
			rectTransformRef8.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef8.anchorMax = new UnityEngine.Vector2(1f, 1f);
			// Anchors x 0..1 and y 0.5..1 give the message the top half of Inner: 1400x550 at the
			// 1400x1100 size.
			rectTransformRef8.anchorMin = new UnityEngine.Vector2(0f, 0.5f);
			rectTransformRef8.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef8.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef8.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef8.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef8.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef8.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef10.isMask = false;
			textRef9.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/5UEB25Ji");
			textRef9.text = "Support ID: -";
			textRef9.supportRichText = true;
			textRef9.resizeTextForBestFit = false;
			textRef9.resizeTextMinSize = 10;
			textRef9.resizeTextMaxSize = 40;
			textRef9.alignment = UnityEngine.TextAnchor.MiddleCenter;
			textRef9.fontSize = 42;
			textRef9.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			textRef9.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			textRef9.lineSpacing = 1f;
			textRef9.fontStyle = UnityEngine.FontStyle.Normal;
			textRef9.maskable = true;
			textRef9.useGUILayout = true;
			outlineRef11.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			outlineRef11.effectDistance = new UnityEngine.Vector2(1f, -1f);
			outlineRef11.useGraphicAlpha = true;
			outlineRef11.useGUILayout = true;
			rectTransformRef9.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// The support-ID row spans Inner heights 0.2102954..0.321663, about 0.1114 x 1100 ≈
			// 122.5 units tall. Its bounds are the same numbers used by the support band below it
			// and by the label and timer above it, so the rows stack without gaps.
			rectTransformRef9.anchorMax = new UnityEngine.Vector2(1f, 0.321663f);
			rectTransformRef9.anchorMin = new UnityEngine.Vector2(0f, 0.2102954f);
			rectTransformRef9.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef9.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef9.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef9.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef9.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef9.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef11.isMask = false;
			textRef10.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/5UEB25Ji");
			// Penalty-time label ("Штрафное время:"), right-aligned so it ends at the horizontal
			// centre, next to the timer.
			textRef10.text = "Штрафное время:";
			textRef10.supportRichText = true;
			textRef10.resizeTextForBestFit = false;
			textRef10.resizeTextMinSize = 10;
			textRef10.resizeTextMaxSize = 40;
			textRef10.alignment = UnityEngine.TextAnchor.MiddleRight;
			textRef10.fontSize = 72;
			textRef10.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			textRef10.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			textRef10.lineSpacing = 1f;
			textRef10.fontStyle = UnityEngine.FontStyle.Normal;
			textRef10.maskable = true;
			textRef10.useGUILayout = true;
			outlineRef13.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			outlineRef13.effectDistance = new UnityEngine.Vector2(1f, -1f);
			outlineRef13.useGraphicAlpha = true;
			outlineRef13.useGUILayout = true;
			rectTransformRef10.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// The label fills the left half of the band from y 0.321663 up to 0.5, about 196 units
			// tall at 1100.
			rectTransformRef10.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef10.anchorMin = new UnityEngine.Vector2(0f, 0.321663f);
			rectTransformRef10.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef10.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef10.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef10.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef10.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef10.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef12.isMask = false;
			textRef11.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/5UEB25Ji");
			// Initial timer text only; the script's timer field points at this Text, so code
			// holding that field can replace it.
			textRef11.text = "00:04:35";
			textRef11.supportRichText = true;
			textRef11.resizeTextForBestFit = false;
			textRef11.resizeTextMinSize = 10;
			textRef11.resizeTextMaxSize = 40;
			textRef11.alignment = UnityEngine.TextAnchor.MiddleLeft;
			textRef11.fontSize = 120;
			textRef11.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			textRef11.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			textRef11.lineSpacing = 1f;
			// Bold, red and size 120, with a thicker 3-unit outline, so the timer stands out from
			// the other texts.
			textRef11.fontStyle = UnityEngine.FontStyle.Bold;
			textRef11.maskable = true;
			textRef11.color = new UnityEngine.Color(1f, 0f, 0f, 1f);
			textRef11.useGUILayout = true;
			outlineRef14.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			outlineRef14.effectDistance = new UnityEngine.Vector2(3f, -3f);
			outlineRef14.useGraphicAlpha = true;
			outlineRef14.useGUILayout = true;
			rectTransformRef11.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// Worked rect: anchors x 0.5..1 give 700 units of the 1400 width, and offsetMin.x 50
			// trims the left side to leave 650. That is sizeDelta.x -50, and with pivot 0.5 the
			// centre moves right by 25, hence anchoredPosition (25,0). The 50-unit gap separates
			// the timer from the right-aligned label.
			rectTransformRef11.anchorMax = new UnityEngine.Vector2(1f, 0.5f);
			rectTransformRef11.anchorMin = new UnityEngine.Vector2(0.5f, 0.321663f);
			rectTransformRef11.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef11.offsetMin = new UnityEngine.Vector2(50f, 0f);
			rectTransformRef11.sizeDelta = new UnityEngine.Vector2(-50f, 0f);
			rectTransformRef11.anchoredPosition = new UnityEngine.Vector2(25f, 0f);
			rectTransformRef11.anchoredPosition3D = new UnityEngine.Vector3(25f, 0f, 0f);
			rectTransformRef11.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			rectTransformRef12.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// The bottom band covers y 0..0.2102954 of Inner, about 231 units at 1100, which is
			// enough room for the 200-unit-tall button centred in it.
			rectTransformRef12.anchorMax = new UnityEngine.Vector2(1f, 0.2102954f);
			rectTransformRef12.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef12.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef12.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef12.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef12.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef12.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef12.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef14.isMask = false;
			// Sliced is used so the button sprite keeps its end caps at 700 units wide.
			imageRef14.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.ButtonOrange3SliceHd);
			imageRef14.type = UnityEngine.UI.Image.Type.Sliced;
			imageRef14.preserveAspect = false;
			imageRef14.fillCenter = true;
			imageRef14.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
			imageRef14.fillAmount = 1f;
			imageRef14.fillClockwise = true;
			imageRef14.fillOrigin = 0;
			imageRef14.eventAlphaThreshold = 1f;
			imageRef14.maskable = true;
			imageRef14.useGUILayout = true;
			// Unlike the blocker, this button uses ColorTint, so its image changes colour on
			// hover, press and disable.
			buttonRef7.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
			buttonRef7.interactable = true;
			buttonRef7.useGUILayout = true;
			rectTransformRef13.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef13.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
			rectTransformRef13.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
			// Centre-anchored at 700x200: offsets of ±350 and ±100 around the band's centre,
			// matching sizeDelta with pivot 0.5 and a zero anchoredPosition.
			rectTransformRef13.offsetMax = new UnityEngine.Vector2(350f, 100f);
			rectTransformRef13.offsetMin = new UnityEngine.Vector2(-350f, -100f);
			rectTransformRef13.sizeDelta = new UnityEngine.Vector2(700f, 200f);
			rectTransformRef13.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef13.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef13.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			canvasRendererRef15.isMask = false;
			textRef12.font = this.LoadAsset<UnityEngine.Font>("fonts/ttf/5UEB25Ji");
			// Button caption ("Техподдержка") at size 90 with a 2-unit outline; the 200-unit
			// button height leaves room for one line.
			textRef12.text = "Техподдержка";
			textRef12.supportRichText = true;
			textRef12.resizeTextForBestFit = false;
			textRef12.resizeTextMinSize = 10;
			textRef12.resizeTextMaxSize = 40;
			textRef12.alignment = UnityEngine.TextAnchor.MiddleCenter;
			textRef12.fontSize = 90;
			textRef12.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
			textRef12.verticalOverflow = UnityEngine.VerticalWrapMode.Overflow;
			textRef12.lineSpacing = 1f;
			textRef12.fontStyle = UnityEngine.FontStyle.Normal;
			textRef12.maskable = true;
			textRef12.useGUILayout = true;
			outlineRef16.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
			outlineRef16.effectDistance = new UnityEngine.Vector2(2f, -2f);
			outlineRef16.useGraphicAlpha = true;
			outlineRef16.useGUILayout = true;
			rectTransformRef14.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
			// The label stretches over the whole button with zero offsets, so it is centred on it
			// and resizes with it.
			rectTransformRef14.anchorMax = new UnityEngine.Vector2(1f, 1f);
			rectTransformRef14.anchorMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef14.offsetMax = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef14.offsetMin = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef14.sizeDelta = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef14.anchoredPosition = new UnityEngine.Vector2(0f, 0f);
			rectTransformRef14.anchoredPosition3D = new UnityEngine.Vector3(0f, 0f, 0f);
			rectTransformRef14.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
			// Called last, after every field assignment and every layout, image and text value, so
			// whatever the script does here sees the finished hierarchy and all of its references.
			scriptRef0.CallPostAwake();
		}
	}
}
