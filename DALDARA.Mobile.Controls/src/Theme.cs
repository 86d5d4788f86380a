/*
 * Supplies the library's colour palette as static read-only properties, so drawing code such as
 * the enclosure control picks colours by role rather than by value. Every property returns the
 * same colour on each call. Only BorderColor follows the system colour scheme. The nested classes
 * pair start and end colours for a light gradient and a dark gradient.
 */
namespace DALDARA.Mobile.Controls {
    using System.Drawing;

    /// <summary>
    /// Defines the colors of the theme
    /// </summary>
    public static class Theme {
        /// <summary>
        /// Gets the border color.
        /// </summary>
        public static Color BorderColor {
            get {
                // This is the only entry taken from the system colour scheme, so borders change
                // with the device theme while every other colour stays fixed.
                return SystemColors.WindowFrame;
            }
        }

        /// <summary>
        /// Gets the black color.
        /// </summary>
        public static Color BlackColor {
            get {
                return Color.Black;
            }
        }

        /// <summary>
        /// Gets the darkest color.
        /// </summary>
        public static Color DarkestColor {
            get {
                // The enclosure control fills ordinary, non-reservation units with this colour.
                return Color.DimGray;
            }
        }

        /// <summary>
        /// Gets the dark color.
        /// </summary>
        public static Color DarkColor {
            get {
                // In the System.Drawing named colours, Gray (128) is darker than DarkGray (169),
                // so DarkColor is darker than NeutralColor despite the names.
                return Color.Gray;
            }
        }

        /// <summary>
        /// Gets the neutral color.
        /// </summary>
        public static Color NeutralColor {
            get {
                // The enclosure control fills reservation units with this colour. It sits between
                // Gray and Silver on the grey scale.
                return Color.DarkGray;
            }
        }

        /// <summary>
        /// Gets the light color.
        /// </summary>
        public static Color LightColor {
            get {
                return Color.Silver;
            }
        }

        /// <summary>
        /// Gets the lightest color.
        /// </summary>
        public static Color LightestColor {
            get {
                // The enclosure control paints its frame interior in this colour.
                return Color.LightGray;
            }
        }

        /// <summary>
        /// Gets the white color.
        /// </summary>
        public static Color WhiteColor {
            get {
                return Color.White;
            }
        }

        /// <summary>
        /// Gets the light gradient color.
        /// </summary>
        public static class LightGradientColor {
            /// <summary>
            /// Gets the start color.
            /// </summary>
            public static Color Start {
                get {
                    // The light gradient runs from WhiteColor's value to LightColor's value.
                    return Color.White;
                }
            }

            /// <summary>
            /// Gets the end color.
            /// </summary>
            public static Color End {
                get {
                    return Color.Silver;
                }
            }
        }

        /// <summary>
        /// Gets the dark gradient color.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class DarkGradientColor {
            /// <summary>
            /// Gets the start color.
            /// </summary>
            public static Color Start {
                get {
                    // The dark gradient runs from DarkestColor's value to BlackColor's value.
                    return Color.DimGray;
                }
            }

            /// <summary>
            /// Gets the end color.
            /// </summary>
            public static Color End {
                get {
                    return Color.Black;
                }
            }
        }

        /// <summary>
        /// Gets the blade enclosure color.
        /// </summary>
        public static Color BladeEnclosureBackColor {
            get {
                // An opaque dark grey given as RGB, darker than DimGray. The enclosure control
                // paints it over its whole surface before drawing the frame.
                return Color.FromArgb(64, 64, 64);
            }
        }
    }
}
