/*
 * Draws an enclosure as a row of equal-width bays with the units installed in them, and lets a tap
 * pick a unit. Painting happens in a back buffer. The buffer is cleared, the bay width is derived
 * from the control width and bay count, and the frame is drawn in the shape set by
 * RackEquipmentContainerHeight. Front-mounted units are drawn next, with the highlighted one in
 * khaki on top, and the buffer is copied to the screen. A window-message hook turns a stylus-down
 * into a highlight change, and a later mouse-up inside the highlighted unit raises ItemActivate;
 * both need ActivateItems. BeginUpdate and EndUpdate suspend painting during batch changes.
 */
namespace DALDARA.Mobile.Controls {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class RackEquipmentContainerControl : Control {
        /// <summary>
        /// The hook routes window messages for this control to the WinProcHook method. The control
        /// owns it and releases it in Dispose.
        /// </summary>
        private WinProcHook m_winProcHook;

        public RackEquipmentContainerControl() {
            TabStop = false;
            m_itemCollection = new RackEquipmentContainerControlItemCollection(this);
            // The defaults are eight bays and a full-height frame, with activation off.
            m_amountOfBays = 8;
            m_rackEquipmentContainerHeight = 1;

            m_winProcHook = new WinProcHook(this, WinProcHook);
        }

        /// <summary>
        /// While this is true OnPaint draws nothing. Because OnPaintBackground is empty, the screen
        /// keeps whatever was last painted.
        /// </summary>
        private bool m_ignoreRefresh;

        /// <summary>
        /// Gets the Items of the RackEquipmentControl.
        /// </summary>
        public RackEquipmentContainerControlItemCollection Items {
            get {
                return m_itemCollection;
            }
        }
        private RackEquipmentContainerControlItemCollection m_itemCollection;

        /// <summary>
        /// Gets or sets the item representing the item that is to be highlighted.
        /// </summary>
        public RackEquipmentContainerControlItem HighlightItem {
            get {
                return m_highlightItem;
            }
            set {
                // Setting this repaints; null removes the highlight.
                m_highlightItem = value;
                Invalidate();
            }
        }
        private RackEquipmentContainerControlItem m_highlightItem;

        /// <summary>
        /// Gets or sets the height of the container 1=Full, 2=Half, 3= Full and Half.
        /// </summary>
        public int RackEquipmentContainerHeight {
            get {
                return m_rackEquipmentContainerHeight;
            }
            set {
                // A value of 1 draws the full-height frame and 2 draws a frame over only the top
                // half. Any other value draws a full-height frame split by a horizontal line at
                // mid-height.
                m_rackEquipmentContainerHeight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the width of the container in Bay's.
        /// </summary>
        public int Positions {
            get {
                return m_amountOfBays;
            }
            set {
                // A value of 0 makes every bay as wide as the control and draws no dividers.
                m_amountOfBays = value;
                Invalidate();
            }
        }
        public bool ActivateItems {
            get {
                return m_activateItems;
            }
            set {
                // This gates both highlighting on stylus-down and ItemActivate on mouse-up. It
                // does not repaint.
                m_activateItems = value;
            }
        }

        public event EventHandler ItemActivate;

        public void BeginUpdate() {
            // Calls do not nest: a single EndUpdate resumes painting regardless of how many
            // BeginUpdate calls preceded it.
            m_ignoreRefresh = true;
        }

        public void EndUpdate() {
            m_ignoreRefresh = false;
            // Refresh paints at once, so the batch of changes appears as soon as EndUpdate
            // returns.
            Refresh();
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);

            // The hook is released only on explicit disposal and is nulled so a second Dispose
            // skips it.
            if (disposing && m_winProcHook != null) {
                m_winProcHook.Dispose();
                m_winProcHook = null;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            if (m_activateItems && m_highlightItem != null) {
                // The bay is computed from e.X, the same axis the stylus-down hook uses, so press
                // and release are compared consistently.
                int lowerBay = CalculateBayAtLocation(e.X);

                // The release must land in the highlighted unit's range of bays, from Position up
                // to but not including Position + Width. For example, a unit at position 3 with
                // width 2 activates on bays 3 and 4. A miss returns -1, which falls in no range
                // that starts at 1 or more.
                if (lowerBay >= m_highlightItem.RackEquipmentContainerItemPosition && lowerBay < m_highlightItem.RackEquipmentContainerItemPosition + m_highlightItem.RackEquipmentContainerItemWidth) {
                    OnItemActivate();
                }
            }
        }

        /// <summary>
        /// Leaving this empty stops the framework erasing the control before OnPaint. Every pixel
        /// is then replaced from the back buffer, so the control does not flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            // do not bother painting the background since we double buffer the entire thing.
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This override is needed when using CF.")]
        protected override void OnPaint(PaintEventArgs e) {
            if (!m_ignoreRefresh) {
                base.OnPaint(e);

                //step one get the graphic buffer
                Graphics graphics = BackBuffer.GetGraphics();
                //now fill the area to clear it out
                graphics.FillRectangle(Painter.GetSolidBrush(Theme.BladeEnclosureBackColor), 0, 0, Width, Height);

                //now let me determine how many positions have to go in this rack container
                //and how large those positions are
                int bayWidth = CalculateBayWidth();
                // For example, Width 241 with 8 bays and a 1-pixel border gives bayWidth (241 - 1)
                // / 8 = 30 and totalRackWidth 30 * 8 + 1 = 241. Any remainder pixels at the right
                // stay in the background colour.
                int totalRackWidth = bayWidth * m_amountOfBays + BORDER_THICKNESS;

                //next step is to calculate the size needed
                //for the RackEquipmentContainer bay numbers
                int rackLeft = DrawRackEquipmentContainerBays(graphics, bayWidth);

                //now that I have determined the size of the bays
                //and the RackEquipmentContainer its time to actually draw the
                //the bays
                if (RackEquipmentContainerHeight == 1) {
                    DrawRackEquipmentContainerFullHeightFrame(graphics, bayWidth, totalRackWidth, rackLeft);
                }
                else if (RackEquipmentContainerHeight == 2) {
                    DrawRackEquipmentContainerHalfHeightFrame(graphics, bayWidth, totalRackWidth, rackLeft);
                }
                else {
                    DrawRackEquipmentContainerFullAndHalfHeightFrame(graphics, bayWidth, totalRackWidth, rackLeft);
                }

                //now start drawing in the items
                DrawRackEquipmentContainerItems(graphics, bayWidth, rackLeft);

                // The finished buffer is copied to the screen in one step, so partial drawing is
                // never shown.
                BackBuffer.DrawTo(e.Graphics, Width, Height);
            }
        }

        public static Font ChangeFontSize(Font font, float fontSize) {
            // When the font is null, or already has the requested size, the same object is
            // returned. Otherwise a new Font with the same name and style is created, and the
            // caller becomes responsible for it.
            if (font != null) {
                float oldSize = font.Size;

                if (oldSize != fontSize) {
                    font = new System.Drawing.Font(font.Name, fontSize, font.Style);
                }
            }

            return font;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        private int DrawRackEquipmentContainerBays(Graphics graphics, int bayWidth) {
            // This method only measures. It checks the odd bay labels, for example "1", "3", "5"
            // and "7" for 8 bays, and returns the widest in whole pixels, truncated. With zero
            // bays it returns 0.
            int maxWidth = 0;
            // use black to draw the text with
            SolidBrush textBrush = Painter.GetSolidBrush(Theme.BlackColor);

            //measure the widest of the left hand numbers
            for (int loop = 1; loop <= m_amountOfBays; loop += 2) {
                string text = loop.ToString(CultureInfo.CurrentCulture);
                SizeF size = graphics.MeasureString(text, Font);

                maxWidth = Math.Max(maxWidth, (int)size.Width);
            }

            return maxWidth;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This override is needed when using CF.")]
        private void DrawRackEquipmentContainerFullHeightFrame(Graphics graphics, int bayWidth, int rackContainerWidth, int rackLeft) {
            // The frame covers the full control height, from the top-left corner out to the rack
            // width.
            Rectangle rackRectangle = new System.Drawing.Rectangle(0, 0, rackContainerWidth, Height);
            graphics.FillRectangle(Painter.GetSolidBrush(Theme.LightestColor), rackRectangle);

            Pen borderPen = Painter.GetPen(Theme.BorderColor);

            // draw the bays
            for (int loop = 1; loop < m_amountOfBays; loop++) {
                for (int borderLoop = 0; borderLoop < BORDER_THICKNESS; ++borderLoop) {
                    int x = bayWidth * loop;
                    // Each divider stops BORDER_THICKNESS pixels above the bottom so it does not
                    // draw over the bottom outline.
                    graphics.DrawLine(borderPen, x, rackRectangle.Top, x, rackRectangle.Bottom - BORDER_THICKNESS);
                }
            }

            // and now outline the bayWidth
            for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                // The outline is drawn as nested rectangles, each one pixel smaller than the last,
                // which builds a border BORDER_THICKNESS pixels thick. The -1 is there because
                // DrawRectangle covers width + 1 pixels.
                graphics.DrawRectangle(borderPen, loop, loop, rackContainerWidth - loop - loop - 1, rackRectangle.Height - loop - loop - 1);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This override is needed when using CF.")]
        private void DrawRackEquipmentContainerHalfHeightFrame(Graphics graphics, int bayWidth, int rackContainerWidth, int rackLeft) {
            // Only the top half is framed; for example, Height 60 gives a 30-pixel frame, and the
            // lower half keeps the enclosure background.
            Rectangle rackRectangle = new System.Drawing.Rectangle(0, 0, rackContainerWidth, Height / 2);
            graphics.FillRectangle(Painter.GetSolidBrush(Theme.LightestColor), rackRectangle);

            rackRectangle = new System.Drawing.Rectangle(0, 0, rackContainerWidth, Height / 2);
            Pen borderPen = Painter.GetPen(Theme.BorderColor);

            // draw the bays
            for (int loop = 1; loop < m_amountOfBays; loop++) {
                for (int borderLoop = 0; borderLoop < BORDER_THICKNESS; ++borderLoop) {
                    int x = bayWidth * loop;
                    graphics.DrawLine(borderPen, x, rackRectangle.Top, x, rackRectangle.Bottom - BORDER_THICKNESS);
                }
            }

            // and now outline the bayWidth
            for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                graphics.DrawRectangle(borderPen, loop, loop, rackContainerWidth - loop - loop - 1, rackRectangle.Height - loop - loop - 1);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This override is needed when using CF.")]
        private void DrawRackEquipmentContainerFullAndHalfHeightFrame(Graphics graphics, int bayWidth, int rackContainerWidth, int rackLeft) {
            // The frame covers the full height; the lines drawn afterwards split it into an upper
            // half and a lower half.
            Rectangle rackRectangle = new System.Drawing.Rectangle(0, 0, rackContainerWidth, Height);
            graphics.FillRectangle(Painter.GetSolidBrush(Theme.LightestColor), rackRectangle);

            Pen borderPen = Painter.GetPen(Theme.BorderColor);

            // draw the bays
            for (int loop = 1; loop < m_amountOfBays; loop++) {
                for (int borderLoop = 0; borderLoop < BORDER_THICKNESS; ++borderLoop) {
                    int x = bayWidth * loop;
                    graphics.DrawLine(borderPen, x, rackRectangle.Top, x, rackRectangle.Bottom - BORDER_THICKNESS);
                }
            }

            // and now outline the bayWidth
            for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                // The horizontal line starts at mid-height, and each further pass drops one pixel,
                // so a thicker border grows downward. The right end is pulled in so the line stays
                // inside the outline.
                int y = rackRectangle.Height / 2 + loop;
                graphics.DrawLine(borderPen, rackRectangle.Left, y, rackRectangle.Right - loop - loop - 1, y);
            }
            for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                graphics.DrawRectangle(borderPen, loop, loop, rackContainerWidth - loop - loop - 1, rackRectangle.Height - loop - loop - 1);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        private void DrawRackEquipmentContainerItems(Graphics graphics, int bayWidth, int rackLeft) {
            Pen borderPen = Painter.GetPen(Theme.BorderColor);
            SolidBrush brushSwitch = Painter.GetSolidBrush(Theme.DarkestColor);
            // Reservation units use the neutral grey, other units the darkest grey, and the
            // highlighted unit khaki.
            SolidBrush brushReservation = Painter.GetSolidBrush(Theme.NeutralColor);

            foreach (RackEquipmentContainerControlItem item in m_itemCollection) {
                // do only front mounted equipment
                if (item.FrontMounted) {
                    // don't do the highlightItem we'll do it later.
                    if (item != m_highlightItem) {
                        // Only height codes 1 and 2 are drawn; any other value draws nothing for
                        // that unit.
                        if (item.RackEquipmentContainerItemHeight == 1) // full height
                        {
                            DrawFullHeightEquipmentContainerItem(graphics, borderPen, item.Reservation ? brushReservation : brushSwitch, item, bayWidth, rackLeft);
                        }
                        else if (item.RackEquipmentContainerItemHeight == 2) // half height
                        {
                            DrawHalfHeightEquipmentContainerItem(graphics, borderPen, item.Reservation ? brushReservation : brushSwitch, item, bayWidth, rackLeft);
                        }
                    }
                }

                // This block sits inside the loop, so the highlight is repainted after each unit
                // and always ends up on top of them. With an empty collection it is not drawn.
                if (m_highlightItem != null && m_highlightItem.FrontMounted) {
                    //draw the highlight item
                    if (m_highlightItem.RackEquipmentContainerItemHeight == 1) // full height
                    {
                        DrawFullHeightEquipmentContainerItem(graphics, borderPen, Painter.GetSolidBrush(Color.Khaki), m_highlightItem, bayWidth, rackLeft);
                    }
                    else if (m_highlightItem.RackEquipmentContainerItemHeight == 2) // half height
                    {
                        DrawHalfHeightEquipmentContainerItem(graphics, borderPen, Painter.GetSolidBrush(Color.Khaki), m_highlightItem, bayWidth, rackLeft);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        private void DrawFullHeightEquipmentContainerItem(Graphics graphics, Pen pen, Brush brush, RackEquipmentContainerControlItem item, int bayWidth, int rackLeft) {
            if (item.RackEquipmentContainerItemWidth == 1) {
                // single width full height
                Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth + 3, 3, bayWidth - BORDER_THICKNESS - 3, Height - BORDER_THICKNESS - BORDER_THICKNESS - BORDER_THICKNESS - 2);
                graphics.FillRectangle(brush, itemRectangle);

                for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                    // The outline starts one pixel up and to the left of the fill, so it frames
                    // the fill's top-left edge from outside.
                    graphics.DrawRectangle(pen,
                        itemRectangle.X + loop - 1,
                        itemRectangle.Y + loop - 1,
                        itemRectangle.Width - loop - loop,
                        itemRectangle.Height - loop - loop);
                }
            }
            if (item.RackEquipmentContainerItemWidth == 2) {
                // double width full height
                Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth, 0, bayWidth * 2 - BORDER_THICKNESS, Height - BORDER_THICKNESS - BORDER_THICKNESS - BORDER_THICKNESS);
                graphics.FillRectangle(brush, itemRectangle);

                for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                    graphics.DrawRectangle(pen, itemRectangle.X + loop, itemRectangle.Y + loop, itemRectangle.Width - loop - loop - 1, itemRectangle.Height - loop - loop - 1);
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            Justification = "This override is needed when using CF.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "This override is needed when using CF.")]
        private void DrawHalfHeightEquipmentContainerItem(Graphics graphics, Pen pen, Brush brush, RackEquipmentContainerControlItem item, int bayWidth, int rackLeft) {
            if (item.RackEquipmentContainerItemWidth == 1) {
                // Slot 1 places the unit in the top half and slot 2 places it from Height / 2
                // down; any other slot draws nothing. For example, Height 60 with a 1-pixel border
                // gives slot 2 a top of 30 and a height of 28.
                if (item.RackEquipmentContainerItemSlot == 1) {
                    //single width half height first slot
                    Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth, 0, bayWidth - BORDER_THICKNESS, Height / 2 - BORDER_THICKNESS - BORDER_THICKNESS);
                    graphics.FillRectangle(brush, itemRectangle);

                    for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                        graphics.DrawRectangle(pen, itemRectangle.X + loop, itemRectangle.Y + loop,
                            itemRectangle.Width - loop - loop - 1,
                            itemRectangle.Height - loop - loop - 1);
                    }
                }
                else if (item.RackEquipmentContainerItemSlot == 2) {
                    //single width half height second slot
                    Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth, Height / 2, bayWidth - BORDER_THICKNESS, Height / 2 - BORDER_THICKNESS - BORDER_THICKNESS);
                    graphics.FillRectangle(brush, itemRectangle);

                    for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                        graphics.DrawRectangle(pen, itemRectangle.X + loop, itemRectangle.Y + loop, itemRectangle.Width - loop - loop - 1, itemRectangle.Height - loop - loop - 1);
                    }
                }
            }
            if (item.RackEquipmentContainerItemWidth == 2) {
                if (item.RackEquipmentContainerItemSlot == 1) {
                    //double width half height first slot
                    Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth, 0, bayWidth * 2 - BORDER_THICKNESS, Height / 2 - BORDER_THICKNESS - BORDER_THICKNESS);
                    graphics.FillRectangle(brush, itemRectangle);

                    for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                        graphics.DrawRectangle(pen, itemRectangle.X + loop, itemRectangle.Y + loop, itemRectangle.Width - loop - loop - 1, itemRectangle.Height - loop - loop - 1);
                    }
                }
                else if (item.RackEquipmentContainerItemSlot == 2) {
                    //double width half height second slot
                    Rectangle itemRectangle = new System.Drawing.Rectangle((item.RackEquipmentContainerItemPosition - 1) * bayWidth, Height / 2, bayWidth * 2 - BORDER_THICKNESS, Height / 2 - BORDER_THICKNESS - BORDER_THICKNESS);
                    graphics.FillRectangle(brush, itemRectangle);

                    for (int loop = 0; loop < BORDER_THICKNESS; ++loop) {
                        graphics.DrawRectangle(pen, itemRectangle.X + loop, itemRectangle.Y + loop, itemRectangle.Width - loop - loop - 1, itemRectangle.Height - loop - loop - 1);
                    }
                }
            }
        }

        private int CalculateBayWidth() {
            // Zero bays would divide by zero, so the full width is used instead.
            if (m_amountOfBays != 0) {
                return (Width - BORDER_THICKNESS) / m_amountOfBays;
            }

            return Width;
        }

        private int CalculateBayAtLocation(int x) {
            int bayWidth = CalculateBayWidth();
            // This maps a horizontal coordinate to a 1-based bay counted from the left edge. For
            // example, Width 241, bayWidth 30 and a 1-pixel border (half of which is 0 in integer
            // division) give x 10 → 10 / 30 + 1 = 1 and x 200 → 200 / 30 + 1 = 7. It returns -1
            // when the result is outside 1..Positions: x 240 gives 9, so -1.
            int position = (x - BORDER_THICKNESS / 2) / bayWidth + 1;

            if (position <= 0 || position > m_amountOfBays) {
                return -1;
            }

            return position;
        }

        private void OnItemActivate() {
            // The event is raised with empty arguments; handlers read HighlightItem to learn which
            // unit was activated.
            if (ItemActivate != null) {
                ItemActivate(this, EventArgs.Empty);
            }
        }

        private int m_rackEquipmentContainerHeight;
        private bool m_activateItems;
        private int m_amountOfBays;
        /// <summary>
        /// The thickness is computed once for all instances, by scaling one pixel through
        /// DpiHelper. All frame and unit insets are measured in it.
        /// </summary>
        private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);

        /// <summary>
        /// This runs for every window message the hook forwards, but only a stylus-down is acted
        /// on, and only when ActivateItems is true. It always returns 0 and leaves handled
        /// untouched.
        /// </summary>
        private int WinProcHook(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled) {
            if (m_activateItems) {
                switch (msg) {
                    case PlatformInvoke.WM.LBUTTONDOWN:
                        // lParam packs the tap position; LParamToPoint unpacks it into client
                        // coordinates.
                        Point point = PlatformInvoke.LParamToPoint(lParam);
                        int bayPosition = CalculateBayAtLocation(point.X);

                        // Units are checked in insertion order, rear-mounted ones included, and
                        // the first unit whose bay range contains the tap becomes the highlight.
                        foreach (RackEquipmentContainerControlItem item in m_itemCollection) {
                            if (bayPosition >= item.RackEquipmentContainerItemPosition && bayPosition < item.RackEquipmentContainerItemPosition + item.RackEquipmentContainerItemWidth) {
                                HighlightItem = item;
                                return 0;
                            }
                        }

                        // A tap outside every unit, or one that computes to -1, clears the
                        // highlight.
                        HighlightItem = null;
                        break;
                }
            }

            return 0;
        }

    }
}
