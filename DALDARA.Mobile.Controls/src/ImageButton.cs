/*
 * Draws the whole button in OnPaint onto the graphics from BackBuffer and then copies that to the
 * screen: a fill in the parent's back colour, a vertical light gradient, a one-pixel border whose
 * corners may be cut, and the image stacked above the text. Each property setter and each text or
 * enabled change invalidates, so the next paint picks it up.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
    /// <summary>
    /// A button that shows an image with its text beneath it, on the light gradient face of the
    /// other controls; the face is inverted while the button is pressed.
    /// </summary>
    public class ImageButton : Control
    {
        /// <summary>
        /// Computed once when the class loads: the gap kept between the border and the image or
        /// text, and the length cut off each rounded corner.
        /// </summary>
        private static readonly int BORDER_SPACING = DpiHelper.ScaleY(3);
        private static readonly int CORNER_SIZE = DpiHelper.ScaleY(3);

        #region Fields

        private bool m_pressed;
        private bool m_center;
        private bool m_roundedCorners;
        private int m_spacing;
        private Image m_image;
        private Color m_transparentImageColor;
        /// <summary>
        /// Passed to every DrawImage call; it has no colour key until TransparentImageColor is set.
        /// </summary>
        private ImageAttributes m_imageAttributes;

        #endregion

        #region Constructors

        public ImageButton()
        {
            m_imageAttributes = new ImageAttributes();
        }

        #endregion

        #region Protected Methods

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Refresh repaints at once rather than waiting for a later paint, so the inverted face
            // shows while the button is held.
            m_pressed = true;
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            m_pressed = false;
            Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Prevent default painting to eliminate flickering
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = BackBuffer.GetGraphics();
            g.FillRectangle(Painter.GetSolidBrush(Parent != null ? Parent.BackColor : Theme.WhiteColor), 0, 0, Width, Height);
            GradientPainter.DrawVerticalGradient(g, new Rectangle(0, 0, Width, Height),
                m_pressed ? Theme.LightGradientColor.End : Theme.LightGradientColor.Start,
                m_pressed ? Theme.LightGradientColor.Start : Theme.LightGradientColor.End);

            // Border, with the corners cut off when rounded
            int corner = m_roundedCorners ? CORNER_SIZE : 0;
            Pen border = Painter.GetPen(Theme.BorderColor);
            // The nine points go clockwise from the top left; with corner 3 on a 50 by 20 button
            // the top edge runs from (3,0) to (46,0) and a diagonal leads to (49,3). Width - 1 and
            // Height - 1 keep the right and bottom edges inside the control.
            g.DrawLines(border, new Point[]
            {
                new Point(corner, 0), new Point(Width - 1 - corner, 0), new Point(Width - 1, corner),
                new Point(Width - 1, Height - 1 - corner), new Point(Width - 1 - corner, Height - 1),
                new Point(corner, Height - 1), new Point(0, Height - 1 - corner), new Point(0, corner),
                new Point(corner, 0)
            });

            SizeF textSize = g.MeasureString(Text, Font);
            int imageHeight = m_image != null ? m_image.Height : 0;
            // The gap between image and text only counts when both are present.
            int spacing = m_image != null && !string.IsNullOrEmpty(Text) ? m_spacing : 0;
            // Centres image and text as one block; with Height 60, an image 32 high, spacing 4 and
            // text 14 high, top is (60 - 32 - 4 - 14) / 2 = 5. When that leaves less than
            // BORDER_SPACING above it, Max puts it at BORDER_SPACING instead.
            int top = Math.Max(BORDER_SPACING, (Height - imageHeight - spacing - (int)textSize.Height) / 2);

            if (m_image != null)
            {
                int imageLeft = m_center ? (Width - m_image.Width) / 2 : BORDER_SPACING;
                g.DrawImage(m_image,
                    new Rectangle(imageLeft, top, m_image.Width, m_image.Height),
                    0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, m_imageAttributes);
                top += imageHeight + spacing;
            }

            // Without Center, both image and text sit at BORDER_SPACING from the left edge.
            float textLeft = m_center ? (Width - textSize.Width) / 2 : BORDER_SPACING;
            g.DrawString(Text, Font, Painter.GetSolidBrush(Enabled ? Theme.BlackColor : Theme.DarkColor), textLeft, top);

            BackBuffer.DrawTo(e.Graphics, Width, Height);
        }

        #endregion

        #region Public Properties

        public bool Center
        {
            get { return m_center; }
            set
            {
                m_center = value;
                Invalidate();
            }
        }

        public bool RoundedCorners
        {
            get { return m_roundedCorners; }
            set
            {
                m_roundedCorners = value;
                Invalidate();
            }
        }

        public int Spacing
        {
            get { return m_spacing; }
            set
            {
                m_spacing = value;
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
            get { return m_transparentImageColor; }
            set
            {
                m_transparentImageColor = value;
                // Low and high key are both this colour, so exactly that colour becomes
                // transparent in the image.
                m_imageAttributes.SetColorKey(m_transparentImageColor, m_transparentImageColor);
                Invalidate();
            }
        }

        #endregion
    }
}
