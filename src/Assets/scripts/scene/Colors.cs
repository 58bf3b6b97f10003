/*
 * Shared read-only RGBA colours (components 0 to 1) for objects, dots, selection backgrounds and
 * tips, plus halo indexes for the selected, available and unavailable states.
 */
using UnityEngine;

namespace scene {
    public class Colors {
        public static readonly Color DEFAULT_COLOR_OBJECT = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static readonly Color PRESSED_COLOR_OBJECT = new Color(0.25f, 0.25f, 0.25f, 1f);

        public static readonly Color DOT_COLOR = new Color(1f, 1f, 1f, 0.4f);

        public static readonly Color SELECTED_COLOR_BACK = new Color(0.5f, 0.5f, 0.5f, 0.75f);
        /// <summary>
        /// Available is green and unavailable is red, both at half alpha; the tip colours use the
        /// same values.
        /// </summary>
        public static readonly Color AVAILABLE_COLOR_BACK = new Color(0f, 0.5f, 0f, 0.5f);
        public static readonly Color UNAVAILABLE_COLOR_BACK = new Color(0.5f, 0f, 0f, 0.5f);

        public static readonly Color AVAILABLE_COLOR_TIP = new Color(0f, 0.5f, 0f, 0.5f);
        public static readonly Color UNAVAILABLE_COLOR_TIP = new Color(0.5f, 0f, 0f, 0.5f);

        /// <summary>
        /// The available and unavailable states share halo index 0, so only the selected state uses
        /// a different halo.
        /// </summary>
        public static readonly int SELECTED_HALO_INDEX = 1;
        public static readonly int AVAILABLE_HALO_INDEX = 0;
        public static readonly int UNAVAILABLE_HALO_INDEX = 0;
    }
}
