/*
 * Drives the material of one map location through shader parameters. The constructor switches the
 * renderer's shared material to the FancyUnlitParametricDiffuse shader loaded from Resources. Each
 * property setter caches its value and pushes it to the matching shader property. Because the
 * material is the shared one, every renderer using it sees the changes. SetDesaturate changes the
 * desaturation amount and the tint together.
 */
using System;

using UnityEngine;

using Object = UnityEngine.Object;

namespace Zallanex.ViewModels.World.CityMap
{
    public class LocationShaderHandler
    {
        /// <summary>
        /// Both colours are static, and every constructor reassigns them to the same white and
        /// light-grey values.
        /// </summary>
        private static Color normalColor;
        private static Color desaturateColor;

        private Material material;

        public LocationShaderHandler(GameObject gameObject_)
        {
            var shader = Resources.Load<Shader>("Shaders/FancyUnlitParametricDiffuse");
            this.material = gameObject_.renderer.sharedMaterial;
            this.material.shader = shader;

            normalColor = Color.white;
            desaturateColor = new Color(0.8f, 0.8f, 0.8f);

            this.Colorize = 1f;
        }

       
        private float desaturate_;
        public float Desaturate
        {
            get
            {
                return desaturate_;
            }
            set
            {
                desaturate_ = value;
                material.SetFloat("_Desaturate", desaturate_);
            }
        }

        private Color color_;
        public Color Color
        {
            get
            {
                return color_;
            }
            set
            {
                color_ = value;
                material.SetColor("_Color", value);
            }
        }

        private float colorize_;
        public float Colorize
        {
            get
            {
                return colorize_;
            }
            set
            {
                colorize_ = value;
                material.SetFloat("_Colorize", value);
            }
        }

        public float Opacity
        {
            get
            {
                return color_.a;
            }
            set
            {
                // Equal alpha skips the write. Otherwise the cached colour is copied, its alpha is
                // replaced, and the copy goes through the Color setter so the shader receives it.
                if (Opacity == value)
                {
                    return;
                }
                var color = color_;
                color.a = value;
                Color = color;
            }
        }

        public void SetDesaturate(float value)
        {
            Desaturate = value;
            // Both ends of the blend have alpha 1, so this also overrides any earlier Opacity. For
            // example, value 0.5 gives (0.9, 0.9, 0.9, 1).
            Color = Color.Lerp(normalColor, desaturateColor, value);
        }
    }
}
