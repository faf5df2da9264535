// Stand-in for Unity's uGUI controls: Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, InputField (no engine; see README).
// Controls keep their values and their UnityEvent listeners really run; a click is onClick.Invoke().
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
                    disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f
                };
            }
        }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour, IMoveHandler
    {
        public enum Transition
        {
            None, ColorTint, SpriteSwap, Animation
        }

        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; }
        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable)
                {
                    return false;
                }
                if (g != null && g.ignoreParentGroups)
                {
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing in this stub; in Unity a move event selects the neighbouring selectable in
        /// that direction.
        /// </summary>
        public virtual void OnMove(AxisEventData eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get; set; }

        public bool isOn
        {
            get { return on; }
            set
            {
                bool was = on;
                on = value;
                if (group != null && IsActive() && (on || (!group.AnyTogglesOn() && !group.allowSwitchOff)))
                {
                    on = true;
                    group.NotifyToggleOn(this);
                }
                if (was != on)
                {
                    onValueChanged.Invoke(on);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        IEnumerable<Toggle> Members
        {
            get { return FindObjectsOfType<Toggle>().Where(t => t.group == this); }
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in Members.Where(t => t != toggle))
            {
                t.isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            return Members.Any(t => t.isOn);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        public enum Direction
        {
            LeftToRight, RightToLeft, BottomToTop, TopToBottom
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        float min, max = 1f, current;
        bool whole;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public RectTransform fillRect { get; set; }
        public Direction direction { get; set; }

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set { whole = value; Set(current); }
        }

        public virtual float value
        {
            get { return whole ? Mathf.Round(current) : current; }
            set { Set(value); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(min, max) ? 0f : Mathf.InverseLerp(min, max, value); }
            set { this.value = Mathf.Lerp(min, max, value); }
        }

        /// <summary>
        /// Never resizes fillRect or a handle; in Unity each value change also updates those
        /// visuals to match the new value.
        /// </summary>
        void Set(float input)
        {
            var v = Mathf.Clamp(input, min, max);
            if (whole)
            {
                v = Mathf.Round(v);
            }
            if (current != v)
            {
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        float current;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        public float value
        {
            get { return current; }
            set
            {
                var v = Mathf.Clamp01(value);
                if (current != v)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string content = "";

        /// <summary>
        /// Nothing in this stub raises onEndEdit, so its listeners run only if code invokes it
        /// directly; in Unity it fires when editing ends.
        /// </summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return content; }
            set
            {
                // Stores the string as given apart from null becoming empty; Unity's setter also
                // cuts the text to characterLimit and drops characters that the content type
                // rejects.
                var v = value ?? "";
                if (content != v)
                {
                    content = v;
                    onValueChange.Invoke(v);
                }
            }
        }
    }
}
