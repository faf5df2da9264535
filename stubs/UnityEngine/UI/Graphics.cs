// Stand-in for Unity's uGUI graphics: Graphic, MaskableGraphic, Image, RawImage, Text, GraphicRegistry, Mask, Shadow, Outline (no engine; see README). Nothing is drawn: state only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float preferredWidth { get; }
        float preferredHeight { get; }
    }

    [RequireComponent(typeof(CanvasRenderer), typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultGraphicMaterial;
        Color tint = Color.white;
        Material mat;

        public virtual Color color
        {
            get { return tint; }
            set { tint = value; }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material(Shader.Find("UI/Default"))); }
        }

        public virtual Material material
        {
            get { return mat ?? defaultMaterial; }
            set { mat = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual void SetAllDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }

        public virtual void SetNativeSize()
        {
        }

    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public static class GraphicRegistry
    {
        public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
        {
            // The true argument takes in graphics on inactive objects, whereas Unity lists only
            // the graphics registered while enabled.
            return canvas.GetComponentsInChildren<Graphic>(true).Where(g => g.canvas == canvas).ToList();
        }
    }

    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum Origin360 { Bottom, Right, Top, Left }

        float fill = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public float eventAlphaThreshold { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        Sprite shown
        {
            get { return overrideSprite ?? sprite; }
        }

        public override void SetNativeSize()
        {
            if (shown != null && rectTransform != null)
            {
                rectTransform.anchorMax = rectTransform.anchorMin;
                rectTransform.sizeDelta = shown.rect.size;
            }
        }

        public float preferredWidth { get { return shown != null ? shown.rect.width : 0f; } }
        public float preferredHeight { get { return shown != null ? shown.rect.height : 0f; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        string content = "";
        readonly TextGenerator generator = new TextGenerator(), layoutGenerator = new TextGenerator();

        public virtual string text
        {
            get { return content; }
            set { content = value ?? ""; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public TextGenerator cachedTextGenerator { get { return generator; } }
        public TextGenerator cachedTextGeneratorForLayout { get { return layoutGenerator; } }

        string[] Lines
        {
            get { return content.Split('\n'); }
        }

        /// <summary>
        /// Width is estimated at half the font size per character of the longest line, and height
        /// at 1.15 times the font size per line, with no font measured, whereas Unity lays the text
        /// out with its font.
        /// </summary>
        public float preferredWidth { get { return Lines.Max(l => l.Length) * fontSize * 0.5f; } }
        public float preferredHeight { get { return Lines.Length * fontSize * lineSpacing * 1.15f; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        public bool useGraphicAlpha { get; set; } = true;
    }

    public class Outline : Shadow
    {
    }
}
