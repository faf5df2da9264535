/*
 * Packs a guide hint's text and SmhFlags into a value type and exposes the BLOCK_UI and
 * WITH_SHADOW bits as booleans.
 */
using UnityEngine;

namespace Zallanex.Infrastructure
{
    public static class SmhFlagsExtensions
    {
        public static bool HasFlag(this SmhFlags self, SmhFlags flag)
        {
            // Requires every bit of flag to be set in self. A two-bit mask needs both bits, and a
            // zero flag always yields true.
            return (self & flag) == flag;
        }
    }

    public struct GuideInfo
    {
        /// <summary>
        /// Chains to this() so that the backing fields are assigned before the auto-property
        /// setters run on the struct.
        /// </summary>
        public GuideInfo(string text, SmhFlags flags)
            : this()
        {
            Text = text;
            Flags = flags;
        }

        public string Text { get; private set; }

        public SmhFlags Flags { get; private set; }

        public bool BlockUI
        {
            get { return Flags.HasFlag(SmhFlags.BLOCK_UI); }
        }

        public bool WithShadow
        {
            get { return Flags.HasFlag(SmhFlags.WITH_SHADOW); }
        }

        /// <summary>
        /// Unlike Text and Flags, this is publicly settable and is not set by the constructor, so
        /// it stays null unless assigned.
        /// </summary>
        public GameObject ControlOverride { get; set; }
    }
}
