/*
 * Adds a SetText extension that assigns an InputField's text directly.
 */
using UnityEngine.UI;

namespace Zallanex.Utils
{
    public static class UGuiExtensions
    {
        public static void SetText(this InputField input, string text)
        {
            input.text = text;
        }
    }
}
