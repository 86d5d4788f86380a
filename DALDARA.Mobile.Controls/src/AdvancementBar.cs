/*
 * Draws a flat progress bar: a light background, a vertical gradient over the filled fraction with
 * a border-colored line at its right edge, optional centered caption text, and an outer border.
 * Changes to Minimum, Maximum, Value and Text each invalidate the control. OnPaint rebuilds the
 * whole image in BackBuffer and then copies it to the paint surface, using
 * CalculateProgressRectangle to turn the three numbers into a filled width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
    public class AdvancementBar : Control
    {
        /// <summary>
        /// Border width in pixels after DPI scaling; both border loops draw this many one-pixel
        /// lines, each one step further in.
        /// </summary>
        private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);

        private int m_minimum;
        private int m_maximum;
        private int m_value;

        public AdvancementBar()
        {
            this.TabStop = false;
        }

        /// <summary>
        /// None of the setters checks Minimum against Maximum or Value; any combination is accepted
        /// and only resolved when CalculateProgressRectangle runs during painting.
        /// </summary>
        public int Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                m_minimum = value;
                this.Invalidate();
            }
        }

        public int Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                m_maximum = value;
                this.Invalidate();
            }
        }

        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                this.Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// Overriding in order to prevent an unwanted background drawing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = BackBuffer.GetGraphics();

            graphics.FillRectangle(
                Painter.GetSolidBrush(Theme.LightColor),
                0,
                0,
                Width,
                Height);

            Rectangle progressRectangle = CalculateProgressRectangle();

            if (!progressRectangle.IsEmpty)
            {
                graphics.DrawVerticalGradient(
                    progressRectangle,
                    Theme.LightGradientColor.Start,
                    Theme.LightGradientColor.End);

                // Each pass moves one pixel left, so a thickness of 2 draws lines at x = Right and
                // x = Right - 1.
                for (int i = 0; i < BORDER_THICKNESS; i++)
                {
                    graphics.DrawLine(
                        Painter.GetPen(Theme.BorderColor),
                        progressRectangle.Right - i,
                        0,
                        progressRectangle.Right - i,
                        Height);
                }
            }

            if (!String.IsNullOrEmpty(Text))
            {
                SizeF size = graphics.MeasureString(Text, Font);
                // Centers the caption; x is clamped to 0 below, so text wider than the control
                // starts at the left edge, while y is left unclamped.
                int x = (int)((Width - size.Width) / 2);
                int y = (int)((Height - size.Height) / 2);

                graphics.DrawString(
                    Text,
                    Font,
                    Painter.GetSolidBrush(Theme.BlackColor),
                    Math.Max(x, 0),
                    y);
            }

            // DrawRectangle covers width + 1 pixels, hence the extra - 1; for i = 1 on a
            // 100-pixel-wide control the outline spans x = 1 to 98.
            for (int i = 0; i < BORDER_THICKNESS; i++)
            {
                graphics.DrawRectangle(
                    Painter.GetPen(Theme.BorderColor),
                    i,
                    i,
                    Width - i - i - 1,
                    Height - i - i - 1);
            }

            // All drawing above goes to the back buffer's Graphics; only this call reaches
            // e.Graphics.
            BackBuffer.DrawTo(e.Graphics, Width, Height);
        }

        private Rectangle CalculateProgressRectangle()
        {
            // Fraction of the range covered by Value, or 0 when Minimum equals Maximum so there is
            // no division by zero. Example: Minimum 0, Maximum 200, Value 50 gives 0.25.
            float percent = m_maximum != m_minimum ? (float)(m_value - m_minimum) / (float)(m_maximum - m_minimum) : 0;
            // Clamps to the range 0 to 1, so a Value below the range fills nothing and one above
            // it fills the whole width.
            percent = Math.Max(0f, Math.Min(1f, percent));

            // The width is truncated: 0.25 of a 121-pixel control gives 30.
            return new Rectangle(0, 0, (int)(Width * percent), Height);
        }
    }
}
