/*
 * A title strip that paints a vertical gradient, an optional image, a caption and an optional
 * close box, all built in BackBuffer and copied to the screen in one step. The close box acts on
 * press and release: a press inside the hit zone marks it pressed, and CloseClick fires only if
 * the release also lands in that zone. ClosePressed is the one hit test that both mouse handlers
 * share. Property setters store the value and ask for a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
    public class HeaderPanel : Control
    {
        private static readonly int X_SPACING = DpiHelper.ScaleX(4);
        private static readonly int Y_SPACING = DpiHelper.ScaleY(2);
        private static readonly int IMAGE_SIZE = DpiHelper.ScaleY(20);
        private static readonly int CLOSE_SIZE = DpiHelper.ScaleY(20);
        private static readonly int CLOSE_BORDER_THICKNESS = DpiHelper.ScaleY(1);
        private static readonly int CLOSE_CROSS_EDGE_SPACE = DpiHelper.ScaleY(3);
        private static readonly int CLOSE_CROSS_THICKNESS = DpiHelper.ScaleY(2);

        #region Fields

        private bool m_closePressed;
        private bool m_showCloseBox;
        private Image m_image;
        private Color m_tranparentImageColor;
        /// <summary>
        /// Created in the constructor and reused for every image draw; TransparentImageColor writes
        /// its color key into it.
        /// </summary>
        private ImageAttributes m_imageAttributes;

        #endregion

        #region Events

        public event EventHandler CloseClick;

        #endregion

        #region Constructors

        public HeaderPanel()
        {
            // Don't allow tabbing into this control
            TabStop = false;

            m_imageAttributes = new ImageAttributes();
        }

        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// The hit zone runs left from the right edge, and max is the height less both vertical
        /// margins. With Width 240, Height 24, X_SPACING 4 and Y_SPACING 2, max is 20 and closeLeft
        /// is 216, so any x from 208 to 239 hits at any y inside the control.
        /// </summary>
        private bool ClosePressed(int x, int y)
        {
            int max = Height - Y_SPACING - Y_SPACING;
            int closeLeft = Width - max - X_SPACING;

            return x >= (closeLeft - X_SPACING - X_SPACING) && x < Width && y >= 0 && y < Height;
        }

        #endregion

        #region Protected Methods

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Presses are ignored while the close box is hidden or when they fall outside the hit
            // zone.
            if (m_showCloseBox &&
                ClosePressed(e.X, e.Y))
            {
                m_closePressed = true;
                Refresh();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (m_showCloseBox &&
                m_closePressed)
            {
                // The pressed look is cleared on every release, even one outside the zone, so
                // dragging off cancels the click without leaving the box stuck pressed.
                m_closePressed = false;
                Refresh();
                if (ClosePressed(e.X, e.Y) &&
                    CloseClick != null)
                {
                    EventHandler temp = CloseClick;
                    if (temp != null) temp(this, new EventArgs());
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Prevent default painting to eliminate flickering
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = BackBuffer.GetGraphics();
            GradientPainter.DrawVerticalGradient(g, new Rectangle(0, 0, Width, Height),
                Theme.LightGradientColor.Start, Theme.LightGradientColor.End);

            int left = X_SPACING;
#pragma warning disable IDE0002 // Simplify Member Access

            if (m_image != null)
            {
                // The image is stretched into an IMAGE_SIZE square at the top margin, and the
                // caption then moves right past it.
                g.DrawImage(m_image,
                    new Rectangle(left, Y_SPACING, IMAGE_SIZE, IMAGE_SIZE),
                    0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, m_imageAttributes);

                left += IMAGE_SIZE + X_SPACING;
            }
#pragma warning restore IDE0002 // Simplify Member Access

            // Text
            SizeF size = g.MeasureString(Text, Font);
            // The caption is centered vertically by its measured height and is not clipped to a
            // width, so long text can run into the close box area.
            g.DrawString(Text, Font, Painter.GetSolidBrush(Theme.BlackColor), left, (Height - size.Height) / 2);

            // Close Box
#pragma warning disable IDE0002 // Simplify Member Access
            if (m_showCloseBox)
            {
                int closeLeft = Width - CLOSE_SIZE - X_SPACING;

                // This strip is repainted after the caption so it hides any text under the close
                // box, which means the caption must be drawn first.
                GradientPainter.DrawVerticalGradient(g, new Rectangle(closeLeft - X_SPACING, 0, CLOSE_SIZE + X_SPACING + X_SPACING, Height),
                    Theme.LightGradientColor.Start, Theme.LightGradientColor.End);

                // Swapping the gradient ends while pressed gives the box a sunken look.
                GradientPainter.DrawVerticalGradient(g, new Rectangle(closeLeft, Y_SPACING, CLOSE_SIZE, CLOSE_SIZE),
                    m_closePressed ? Theme.DarkGradientColor.End : Theme.DarkGradientColor.Start,
                    m_closePressed ? Theme.DarkGradientColor.Start : Theme.DarkGradientColor.End);

                for (int i = 0; i < CLOSE_BORDER_THICKNESS; i++)
                {
                    g.DrawRectangle(Painter.GetPen(Theme.DarkGradientColor.Start),
                        closeLeft + i,
                        Y_SPACING + i,
                        CLOSE_SIZE - i - i - 1,
                        CLOSE_SIZE - i - i - 1);
                }

                // Each pass redraws both diagonals with a pen of width i, from 1 up to
                // CLOSE_CROSS_THICKNESS, inset CLOSE_CROSS_EDGE_SPACE from the box edges; the
                // minus one measures that inset from the box's last pixel.
                for (int i = 1; i <= CLOSE_CROSS_THICKNESS; i++)
                {
                    g.DrawLine((m_closePressed ? Painter.GetPen(Theme.DarkestColor, i) : Painter.GetPen(Theme.WhiteColor, i)),
                        closeLeft + CLOSE_CROSS_EDGE_SPACE,
                        Y_SPACING + CLOSE_CROSS_EDGE_SPACE,
                        closeLeft + CLOSE_SIZE - CLOSE_CROSS_EDGE_SPACE - 1,
                        Y_SPACING + CLOSE_SIZE - CLOSE_CROSS_EDGE_SPACE - 1);
                    g.DrawLine((m_closePressed ? Painter.GetPen(Theme.DarkestColor, i) : Painter.GetPen(Theme.WhiteColor, i)),
                        closeLeft + CLOSE_CROSS_EDGE_SPACE,
                        Y_SPACING + CLOSE_SIZE - CLOSE_CROSS_EDGE_SPACE - 1,
                        closeLeft + CLOSE_SIZE - CLOSE_CROSS_EDGE_SPACE - 1,
                        Y_SPACING + CLOSE_CROSS_EDGE_SPACE);
                }
            }
#pragma warning restore IDE0002 // Simplify Member Access
            BackBuffer.DrawTo(e.Graphics, Width, Height); 
        }

        #endregion

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// These setters repaint even when the value has not changed.
        /// </summary>
        public bool ShowCloseBox
        {
            get { return m_showCloseBox; }
            set
            {
                m_showCloseBox = value;
                Invalidate();
            }
        }

        public Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                Invalidate();
            }
        }

        public Color TransparentImageColor
        {
            get { return m_tranparentImageColor; }
            set
            {
                m_tranparentImageColor = value;
                // Using the same color as both the low and high key makes only pixels of exactly
                // that color transparent when the image is drawn.
                m_imageAttributes.SetColorKey(m_tranparentImageColor, m_tranparentImageColor);
                Invalidate();
            }
        }

        #endregion

        #endregion
    }
}
