/*
 * Static extension helpers for Unity UI that return early on a null or destroyed target instead of
 * throwing. They cover toggling GameObject activity and component enabling, fading graphics,
 * marking every graphic registered on a canvas for rebuild, reading pointer events, and measuring
 * RectTransforms. The corner-based measurements all fill one shared static buffer, so each call
 * overwrites what the previous call left there and reads its own results before returning.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BRARIMEX.Utility
{
	/// <summary>
	/// Bunch of tools for ugui
	/// </summary>

	static public class uGUITools
	{
		/// <summary>
		/// Receives the four corners from GetWorldCorners or GetLocalCorners in bottom-left,
		/// top-left, top-right, bottom-right order, reused so no array is allocated per call.
		/// </summary>
		static private readonly Vector3[] fourCornersArray = new Vector3[4];

		#region Visibility states

		/// <summary>
		/// Change the enabled state of the component.
		/// </summary>

		static public void SetActive(this UIBehaviour element, bool value)
		{
			if (!element) return;
			// Compares against activeSelf, while GetActive reads activeInHierarchy, so after
			// SetActive(true) GetActive can still return false under an inactive parent.
			var current = element.gameObject.activeSelf;
			if (current == value) return;
			element.gameObject.SetActive(value);
		}

		/// <summary>
		/// Returns the enabled state of the component.
		/// </summary>

		static public bool GetActive(this UIBehaviour element)
		{
			return element && element.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Change the visiblity state of the component
		/// </summary>

		static public void SetVisible(this UIBehaviour element, bool value)
		{
			// Toggles only this component; its GameObject and sibling components stay active.
			if (element) element.enabled = value;
		}

		#endregion

		#region Graphics

		/// <summary>
		/// Changes the alpha value on a graphic element to the specified value.
		/// </summary>

		static public void SetAlpha(this Graphic graphic, float value)
		{
			if (!graphic) return;
			// Color is a struct, so a copy is edited and assigned back; the tolerance check skips
			// the assignment when alpha already matches.
			var color = graphic.color;
			if (Mathf.Approximately(color.a, value)) return;
			color.a = value;
			graphic.color = color;
		}

		static public void SetVerticesDirty(this Canvas canvas)
		{
			if (canvas == null)
				return;

			// Acts only on the graphics the registry holds for this exact canvas.
			var graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
			if (graphics == null)
				return;

			for (int i = 0, imax = graphics.Count; i < imax; ++i)
			{
				Graphic graphic = graphics[i];
				graphic.SetVerticesDirty();
			}
		}

		static public void SetLayoutDirty(this Canvas canvas)
		{
			if (canvas == null)
				return;

			var graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
			if (graphics == null)
				return;

			for (int i = 0, imax = graphics.Count; i < imax; ++i)
			{
				Graphic graphic = graphics[i];
				graphic.SetLayoutDirty();
			}
		}

		static public void SetAllDirty(this Canvas canvas)
		{
			if (canvas == null)
				return;

			var graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
			if (graphics == null)
				return;

			for (int i = 0, imax = graphics.Count; i < imax; ++i)
			{
				Graphic graphic = graphics[i];
				graphic.SetAllDirty();
			}
		}

		static public void FixTexts(this Canvas canvas)
		{
			if (canvas == null)
				return;

			var graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
			if (graphics == null)
				return;

			for (int i = 0, imax = graphics.Count; i < imax; ++i)
			{
				// Non-Text graphics and inactive texts are skipped; both cached generators are
				// cleared so the text is regenerated rather than reused before everything is
				// marked dirty.
				Text txt = graphics[i] as Text;
				if (txt == null || !txt.IsActive())
					continue;

				txt.cachedTextGeneratorForLayout.Invalidate();
				txt.cachedTextGenerator.Invalidate();
				txt.SetAllDirty();
			}
		}

		/// <summary>
		/// Screen coordinate.
		/// </summary>

		static public Rect GetScreenRect(this Canvas canvas, RectTransform rectTransform)
		{
			if (rectTransform == null) return new Rect();

			// In ScreenSpaceOverlay, or with a null canvas, the world corners are already screen
			// pixels; other modes project them through the canvas camera, falling back to the main
			// camera.
			rectTransform.GetWorldCorners(fourCornersArray);

			if (canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay)
			{
				Camera camera = canvas.worldCamera ?? Camera.main;
				for (int i = 0; i < 4; ++i)
				{
					fourCornersArray[i] = camera.WorldToScreenPoint(fourCornersArray[i]);
				}
			}

			// Takes per-axis minimum and maximum over the four corners, so a rotated rect yields
			// its axis-aligned enclosing box.
			Vector2 min = fourCornersArray[0], max = fourCornersArray[0];
			for (int i = 0; i < 4; ++i)
			{
				for (int j = 0; j < 2; ++j)
				{
					float value = fourCornersArray[i][j];
					min[j] = Mathf.Min(min[j], value);
					max[j] = Mathf.Max(max[j], value);
				}
			}

			// Flips y to a top-left origin: with corners at y 100 to 300 and Screen.height 1080,
			// yMin becomes 780 and height 200.
			return new Rect { xMin = min.x, yMin = Screen.height - max.y, width = max.x - min.x, height = max.y - min.y };
		}

		#endregion

		#region Events

		static public Vector2 GetTotalDelta(this PointerEventData eventData)
		{
			if (eventData == null)
				return Vector2.zero;
			return eventData.position - eventData.pressPosition;
		}

		static public bool IsLeftMouse(this PointerEventData eventData)
		{
			if (eventData == null)
				return false;
			if (eventData.button != PointerEventData.InputButton.Left)
				return false;
			// Pointer 0 is accepted as well, so a first touch also counts as a left click.
			if (eventData.pointerId == PointerInputModule.kMouseLeftId)
				return true;
			if (eventData.pointerId == 0)
				return true;
			return false;
		}

		static public bool IsMiddleMouse(this PointerEventData eventData)
		{
			if (eventData == null)
				return false;
			if (eventData.button != PointerEventData.InputButton.Middle)
				return false;
			if (eventData.pointerId == PointerInputModule.kMouseMiddleId)
				return true;
			return false;
		}

		static public bool IsTouch(this PointerEventData eventData)
		{
            if (eventData == null)
                return false;
            // Mouse pointers use negative ids, so any id of zero or more is treated as touch.
            if (eventData.pointerId < 0)
                return false;
            return true;
		}

		#endregion

		#region Rect

		static public Vector2 GetSize(this RectTransform rectTransform)
		{
			if (!rectTransform)
				return Vector2.zero;
			rectTransform.GetWorldCorners(fourCornersArray);
			// Width runs bottom-left to bottom-right and height bottom-left to top-left, so
			// rotation does not shrink the size but world scale changes it.
			return new Vector2(Vector3.Distance(fourCornersArray[0], fourCornersArray[3]), Vector3.Distance(fourCornersArray[0], fourCornersArray[1]));
		}

		static public Vector2 GetLocalSize(this RectTransform rectTransform)
		{
			if (!rectTransform)
				return Vector2.zero;
			// Same measurement in the rect's own local space, so its own transform scale and
			// rotation are ignored.
			rectTransform.GetLocalCorners(fourCornersArray);
			return new Vector2(Vector3.Distance(fourCornersArray[0], fourCornersArray[3]), Vector3.Distance(fourCornersArray[0], fourCornersArray[1]));
		}

		static public Rect GetDisplayRect(this RectTransform rectTransform)
		{
			if (!rectTransform)
				return new Rect();
			rectTransform.GetWorldCorners(fourCornersArray);
			// Uses only x and y of the bottom-left and top-right corners, so the result matches
			// the rect only when it is not rotated.
			Vector3 min = fourCornersArray[0];
			Vector3 max = fourCornersArray[2];
			return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
		}

		static public Bounds GetBounds(this RectTransform rectTransform)
		{
			if (!rectTransform)
				return new Bounds();
			rectTransform.GetWorldCorners(fourCornersArray);
			// Starting from the pivot position with zero size keeps the pivot inside the bounds
			// even when it lies outside the rect.
			var b = new Bounds(rectTransform.position, Vector3.zero);
			for (int i = 0; i < 4; i++)
				b.Encapsulate(fourCornersArray[i]);
			return b;
		}

		#endregion

		#region UI Accessors

		public static void SetText(this Text textField, string value)
		{
			if (textField != null)
				textField.text = value;
		}

		public static void SetSprite(this Image instnace, Sprite sprite)
		{
			if (instnace)
				instnace.sprite = sprite;
		}

		public static void SetOverrideSprite(this Image instance, Sprite sprite)
		{
			if (instance)
				instance.overrideSprite = sprite;
		}

		public static void SetPreferredSize(this LayoutElement instance, Vector2 size)
		{
			if (instance == null)
				return;
			// Each axis is assigned only when it differs beyond float tolerance, leaving matching
			// values untouched.
			if (!Mathf.Approximately(instance.preferredWidth, size.x))
				instance.preferredWidth = size.x;
			if (!Mathf.Approximately(instance.preferredHeight, size.y))
				instance.preferredHeight = size.y;
		}

		public static Vector2 GetPreferredSize(this ILayoutElement instance)
		{
			if (instance == null)
				return Vector2.zero;
			return new Vector2(instance.preferredWidth, instance.preferredHeight);
		}

		#endregion
	}
}
