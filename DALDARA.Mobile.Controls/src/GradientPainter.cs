/*
 * Fills a rectangle with a two-color linear gradient, through extension methods on Graphics. Each
 * public method first asks the native GradientFill call to do the fill. Only when that call
 * reports failure does it fall back to drawing one-pixel lines whose RGB color steps from the
 * start color to the end color. AdvancementBar uses the vertical form for its filled area.
 */
using System;
using System.Drawing;

namespace DALDARA.Mobile.Controls
{
    internal static class GradientPainter
    {
        /// <summary>
        /// Columns run from startColor at the left edge to endColor at the right edge.
        /// </summary>
        public static void DrawHorizontalGradient(
            this Graphics graphics, 
            Rectangle rectangle, 
            Color startColor, 
            Color endColor)
        {
            if (!DrawWinCeGradient(graphics, rectangle, startColor, endColor, WinCeFillDirection.LeftToRight))
            {
                DrawPlatformIndependentHorizontalGradient(graphics, rectangle, startColor, endColor);
            }
        }

        public static void DrawVerticalGradient(
            this Graphics graphics,
            Rectangle rectangle,
            Color startColor,
            Color endColor)
        {
            if (!DrawWinCeGradient(graphics, rectangle, startColor, endColor, WinCeFillDirection.TopToBottom))
            {
                DrawPlatformIndependentVerticalGradient(graphics, rectangle, startColor, endColor);
            }
        }

        /// <summary>
        /// Returns the native call's result; false makes the caller draw the gradient itself.
        /// </summary>
        private static bool DrawWinCeGradient(
            Graphics graphics,
            Rectangle rectangle,
            Color startColor,
            Color endColor,
            WinCeFillDirection fillDirection)
        {
            // The two vertices are the rectangle's top-left corner in startColor and its
            // bottom-right corner in endColor; GRADIENT_RECT(0, 1) refers to them by their indexes
            // in this array.
            PlatformInvoke.TRIVERTEX[] vertices = new PlatformInvoke.TRIVERTEX[]
            {
                new PlatformInvoke.TRIVERTEX(
                    rectangle.X, 
                    rectangle.Y,
                    startColor),
                new PlatformInvoke.TRIVERTEX(
                    rectangle.Right,
                    rectangle.Bottom,
                    endColor),
            };

            PlatformInvoke.GRADIENT_RECT[] gradientRectangle = new PlatformInvoke.GRADIENT_RECT[]
            {
                new PlatformInvoke.GRADIENT_RECT(0, 1),
            };

            // A Graphics object cannot be drawn on while its device context is out, so ReleaseHdc
            // follows the native call directly.
            IntPtr hDC = graphics.GetHdc();

            // The enum's ordinal is passed as the fill mode: 0 for horizontal and 1 for vertical,
            // matching GDI's GRADIENT_FILL_RECT_H and GRADIENT_FILL_RECT_V.
            bool filled = PlatformInvoke.GradientFill(
                hDC,
                vertices,
                (uint)vertices.Length,
                gradientRectangle, 
                (uint)gradientRectangle.Length,
                (uint)fillDirection);

            graphics.ReleaseHdc(hDC);

            return filled;
        }

        private static void DrawPlatformIndependentHorizontalGradient(
            Graphics graphics,
            Rectangle rectangle,
            Color startColor,
            Color endColor)
        {
            // Channels are tracked as floats and rounded for each line; alpha is dropped, since
            // FromArgb with three arguments yields an opaque color.
            float intermediateR = startColor.R;
            float intermediateG = startColor.G;
            float intermediateB = startColor.B;
            // Dividing by Width - 1 makes the first column exactly startColor and the last exactly
            // endColor. Example: red going from 0 to 200 across 5 columns steps by 50, giving 0,
            // 50, 100, 150, 200.
            float intermediateIncrementR = (float)(endColor.R - startColor.R) / (float)(rectangle.Width - 1);
            float intermediateIncrementG = (float)(endColor.G - startColor.G) / (float)(rectangle.Width - 1);
            float intermediateIncrementB = (float)(endColor.B - startColor.B) / (float)(rectangle.Width - 1);

            // Each column is a one-pixel vertical line from Top to Bottom - 1, the last row inside
            // the rectangle.
            for (int i = rectangle.Left; i < rectangle.Right; i++)
            {
                graphics.DrawLine(
                    Painter.GetPen(
                        Color.FromArgb(
                            (int)System.Math.Round(intermediateR),
                            (int)System.Math.Round(intermediateG),
                            (int)System.Math.Round(intermediateB))),
                    i,
                    rectangle.Top,
                    i,
                    rectangle.Bottom - 1);

                // A channel advances only while it is still short of its end value in the
                // direction of travel; a channel whose start and end are equal has a zero
                // increment and stays fixed.
                if ((intermediateIncrementR > 0 && intermediateR < endColor.R) || 
                    (intermediateIncrementR < 0 && intermediateR > endColor.R))
                {
                    intermediateR += intermediateIncrementR;
                }
                
                if ((intermediateIncrementG > 0 && intermediateG < endColor.G) ||
                    (intermediateIncrementG < 0 && intermediateG > endColor.G))
                {
                    intermediateG += intermediateIncrementG;
                }

                if ((intermediateIncrementB > 0 && intermediateB < endColor.B) ||
                    (intermediateIncrementB < 0 && intermediateB > endColor.B))
                {
                    intermediateB += intermediateIncrementB;
                }
            }
        }

        /// <summary>
        /// Uses the same stepping as the horizontal version, but over rows: Height - 1 steps from
        /// Top to Bottom - 1, with each row drawn as a line from Left to Right - 1.
        /// </summary>
        private static void DrawPlatformIndependentVerticalGradient(
            Graphics graphics,
            Rectangle rectangle,
            Color startColor,
            Color endColor)
        {
            float intermediateR = startColor.R;
            float intermediateG = startColor.G;
            float intermediateB = startColor.B;
            float intermediateIncrementR = (float)(endColor.R - startColor.R) / (float)(rectangle.Height - 1);
            float intermediateIncrementG = (float)(endColor.G - startColor.G) / (float)(rectangle.Height - 1);
            float intermediateIncrementB = (float)(endColor.B - startColor.B) / (float)(rectangle.Height - 1);

            for (int i = rectangle.Top; i < rectangle.Bottom; i++)
            {
                graphics.DrawLine(
                    Painter.GetPen(
                        Color.FromArgb(
                            (int)System.Math.Round(intermediateR),
                            (int)System.Math.Round(intermediateG),
                            (int)System.Math.Round(intermediateB))),
                    rectangle.Left,
                    i,
                    rectangle.Right - 1,
                    i);

                if ((intermediateIncrementR > 0 && intermediateR < endColor.R) ||
                    (intermediateIncrementR < 0 && intermediateR > endColor.R))
                {
                    intermediateR += intermediateIncrementR;
                }

                if ((intermediateIncrementG > 0 && intermediateG < endColor.G) ||
                    (intermediateIncrementG < 0 && intermediateG > endColor.G))
                {
                    intermediateG += intermediateIncrementG;
                }

                if ((intermediateIncrementB > 0 && intermediateB < endColor.B) ||
                    (intermediateIncrementB < 0 && intermediateB > endColor.B))
                {
                    intermediateB += intermediateIncrementB;
                }
            }
        }

        /// <summary>
        /// The declared order sets the numeric values passed to GradientFill, so reordering the
        /// members changes the fill direction.
        /// </summary>
        private enum WinCeFillDirection
        {
            LeftToRight,
            TopToBottom,
        }
    }
}
