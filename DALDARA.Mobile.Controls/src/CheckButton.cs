/*
 * A two-state box with an optional caption that the user toggles by tapping. A press draws a
 * pressed ring at once, and a release inside the bounds flips the state and raises
 * CheckStateChanged. Each repaint is built in BackBuffer and copied to the screen in one call, so
 * background erasing is switched off. Setting Checked from code repaints but raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
    public class CheckButton : Control
    {
        /// <summary>
        /// These sizes pass through DpiHelper once, when the type is initialized, and stay fixed
        /// for the life of the process; painting uses them as pixel counts.
        /// </summary>
        private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);
        private static readonly int X_SPACING = DpiHelper.ScaleX(3);
        private static readonly int CHECKBOX_SIZE = DpiHelper.Scale(18);
        private static readonly int CHECKMARK_SIZE = DpiHelper.Scale(9);
        private static readonly int CHECKMARK_THICKNESS = DpiHelper.Scale(2);

        #region Fields

        private bool m_check;
        /// <summary>
        /// True from a press until its release, or until the pointer leaves the bounds; while true,
        /// a second ring is drawn inside the border.
        /// </summary>
        private bool m_pressed;

        #endregion

        #region Events

        public event EventHandler CheckStateChanged;

        #endregion

        #region Constructors

        public CheckButton()
        {
            // Don't allow tabbing into this control
            TabStop = false;
        }

        #endregion

        #region Methods

        #region Private Methods

        private void OnCheckedStateChanged()
        {
            if (CheckStateChanged != null)
            {
                CheckStateChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // Enabled decides the white inner fill and the colors of the checkmark and caption, so
            // the whole box must be redrawn.
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            m_pressed = true;
            // Refresh repaints right away, so the pressed ring shows without waiting for a queued
            // paint.
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Only the release point decides the toggle, not m_pressed, so a press that left the
            // bounds and came back inside still toggles.
            if (e.X >= 0 && e.X < Width && e.Y >= 0 && e.Y < Height)
            {
                m_check = !m_check;
                OnCheckedStateChanged();
            }

            m_pressed = false;
            Refresh();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_pressed)
            {
                if (e.X < 0 || e.X >= Width || e.Y < 0 || e.Y >= Height)
                {
                    m_pressed = false;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Skipping the erase leaves nothing stale, because OnPaint first fills the whole client
        /// rectangle.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Prevent default painting to eliminate flickering
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = BackBuffer.GetGraphics();

            // Filling with the parent's back color makes the space around the box and caption
            // blend with the container; white is used when there is no parent.
            g.FillRectangle(Painter.GetSolidBrush(Parent != null ? Parent.BackColor : Theme.WhiteColor),
                new Rectangle(0, 0, Width, Height));

            if (Enabled)
            {
                g.FillRectangle(Painter.GetSolidBrush(Theme.WhiteColor),
                    new Rectangle(
                        1,
                        (Height - CHECKBOX_SIZE) / 2 + 1,
                        CHECKBOX_SIZE - 2,
                        CHECKBOX_SIZE - 2));
            }

            for (int i = 0; i < BORDER_THICKNESS; i++)
            {
                // Each pass draws one ring inset by i. DrawRectangle covers width plus one pixels,
                // hence the minus one: with CHECKBOX_SIZE 18 and i 0, the ring spans exactly 18
                // pixels.
                g.DrawRectangle(Painter.GetPen(Theme.BorderColor),
                    new Rectangle(
                        (i),
                        (Height - CHECKBOX_SIZE) / 2 + (i),
                        CHECKBOX_SIZE - (i) - (i) - 1,
                        CHECKBOX_SIZE - (i) - (i) - 1));
            }

            if (m_pressed)
            {
                for (int i = BORDER_THICKNESS; i < (BORDER_THICKNESS * 2); i++)
                {
                    g.DrawRectangle(Painter.GetPen(Theme.DarkestColor),
                        new Rectangle(
                            (i),
                            (Height - CHECKBOX_SIZE) / 2 + (i),
                            CHECKBOX_SIZE - (i) - (i) - 1,
                            CHECKBOX_SIZE - (i) - (i) - 1));
                }
            }

            if (m_check)
            {
                int y = Height / 2;
                int m = CHECKMARK_SIZE / 2;
                int x = BORDER_THICKNESS * 2;
#pragma warning disable IDE0002 // Simplify Member Access

                // The checkmark is a two-segment line from near the left edge. With
                // BORDER_THICKNESS 1 and CHECKMARK_SIZE 9, m is 4 and the points are (2, y), (6,
                // y+4) and (14, y-4).
                g.DrawLines(Painter.GetPen(Enabled ? Theme.BlackColor : Theme.DarkColor, CHECKMARK_THICKNESS),
                    new Point[] { new Point(x, y),
					new Point(x + m, y + m),
					new Point(x + m + m + m, y - m)
				});
            }

            if (!string.IsNullOrEmpty(Text))
            {
                SizeF size = g.MeasureString(Text, Font);
                int y = (int)((Height - size.Height) / 2);
#pragma warning restore IDE0002 // Simplify Member Access

                g.DrawString(Text, Font, Painter.GetSolidBrush(Enabled ? Theme.BlackColor : Theme.LightColor),
                    CHECKBOX_SIZE + X_SPACING,
                    y);
            }

#pragma warning disable IDE0002 // Simplify Member Access
						BackBuffer.DrawTo(e.Graphics, Width, Height);
#pragma warning restore IDE0002 // Simplify Member Access
        }

        #endregion

        #endregion

        #region Properties

        #region Public Properties

        public bool Checked
        {
            get { return m_check; }
            // Only a real change repaints, and no CheckStateChanged event is raised here.
            set
            {
                if (m_check != value)
                {
                    m_check = value;
                    Invalidate();
                }
            }
        }

        #endregion

        #endregion
    }
}
