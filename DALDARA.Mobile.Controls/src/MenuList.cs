/*
 * Draws a list of MenuItems inside a popup and reports the chosen one. An item whose text is "-"
 * is a separator that cannot be chosen. Without a scroll bar a separator row is half height, so
 * layout, hit testing and painting all add up row heights; with a scroll bar every row is
 * ITEM_HEIGHT, and the row index is offset by the scroll bar's Value. A choice made by mouse or
 * Enter, or a cancel made with Escape, goes through OnMenuListClosing. It raises MenuListClosing
 * and then, for a real choice, invokes the non-public MenuItem.OnClick by reflection so the item's
 * Click handlers run.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Controls {
    /// <summary>
    /// The menu list.
    /// </summary>
    internal class MenuList : Control {
        /// <summary>
        /// Item text that marks a separator row.
        /// </summary>
        private const string SEPERATOR_STRING = "-";

        public static readonly int MINIMUM_LIST_WIDTH = DpiHelper.ScaleX(70);
        public static readonly int ITEM_HEIGHT = DpiHelper.ScaleY(24);
        public static readonly int TEXT_LEFT = DpiHelper.ScaleX(17);

        private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);
        private static readonly int CHECKMARK_SIZE = DpiHelper.Scale(6);
        private static readonly int CHECKMARK_THICKNESS = DpiHelper.Scale(2);
        private static readonly int CHECKMARK_LEFT = DpiHelper.ScaleX(4);
        private static readonly int SEPERATOR_THICKNESS = DpiHelper.Scale(1);

        private Collection<MenuItem> m_items;
        private VerticalScrollBar m_verticalScrollBar;
        /// <summary>
        /// Starts at 0; a press below the last row sets it to -1, and GetSelectedItem then returns
        /// null.
        /// </summary>
        private int m_selectedIndex;
        private bool m_mousePressed = false;
        /// <summary>
        /// Set by OnClick between a press and its release; OnMouseUp confirms a choice only when it
        /// is set.
        /// </summary>
        private bool m_clicked = false;
        private StringFormat m_stringFormatNoClip;
        /// <summary>
        /// Found once, in the constructor, and used to raise Click on the chosen MenuItem.
        /// </summary>
        private MethodInfo m_onClickMethodInfo;

        public event EventHandler<MenuCloseEventArgs> MenuListClosing;

        public MenuList() {
            TabStop = false;
            m_items = new Collection<MenuItem>();
            m_stringFormatNoClip = new StringFormat(StringFormatFlags.NoClip);
            // The list is drawn in a bold copy of the inherited font, and GetRequestedWidth
            // measures text in that font.
            Font = new Font(Font.Name, Font.Size, FontStyle.Bold);

            // A failed lookup is only traced and leaves m_onClickMethodInfo null, so construction
            // does not fail.
            try {
                Type menuItemType = Type.GetType("System.Windows.Forms.MenuItem, System.Windows.Forms");
                if (menuItemType != null) {
                    m_onClickMethodInfo = menuItemType.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                }
            } catch (Exception e) {
                TraceEx.WriteException(e);
            }
        }

        public Collection<MenuItem> Items {
            get { return m_items; }
        }

        public VerticalScrollBar VerticalScrollBar {
            get { return m_verticalScrollBar; }
            set {
                // The handler is moved from the old scroll bar to the new one, so only the
                // attached scroll bar triggers repaints.
                if (m_verticalScrollBar != null) {
                    m_verticalScrollBar.ValueChanged -= ScrollBarValueChanged;
                }
                m_verticalScrollBar = value;
                if (m_verticalScrollBar != null) {
                    m_verticalScrollBar.ValueChanged += ScrollBarValueChanged;
                }
            }
        }

        public int GetRequestedHeight() {
            // Separators count half an item; for example, with ITEM_HEIGHT 24, the items A, "-"
            // and B need 24 + 12 + 24 = 60.
            int height = 0;
            foreach (MenuItem menuItem in m_items) {
                height += (menuItem.Text == SEPERATOR_STRING) ? ITEM_HEIGHT / 2 : ITEM_HEIGHT;
            }

            return height;
        }

        public int GetRequestedWidth() {
            // Uses the widest measured text with a TEXT_LEFT margin on each side and a floor of
            // MINIMUM_LIST_WIDTH; for example, if TEXT_LEFT is 17 and the widest text is 30, then
            // 17 + 30 + 17 = 64, which is raised to a minimum of 70.
            int width = 0;
            using (Graphics graphics = CreateGraphics()) {
                foreach (MenuItem menuItem in m_items) {
                    SizeF size = graphics.MeasureString(menuItem.Text, Font);
                    width = Math.Max(width, (int)size.Width);
                }
            }

            return Math.Max(TEXT_LEFT + width + TEXT_LEFT, MINIMUM_LIST_WIDTH);
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                if (m_stringFormatNoClip != null) {
                    m_stringFormatNoClip.Dispose();
                    m_stringFormatNoClip = null;
                }
                // Detaches from the scroll bar so it keeps no reference to the disposed list.
                if (m_verticalScrollBar != null) {
                    m_verticalScrollBar.ValueChanged -= ScrollBarValueChanged;
                    m_verticalScrollBar = null;
                }
            }
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);

            if (m_verticalScrollBar != null) {
                // The visible row count becomes the scroll bar's window, and the item count
                // becomes its full range.
                m_verticalScrollBar.InnerRange = CalculateVisibleItemCount();
                m_verticalScrollBar.OuterRange = m_items.Count;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            m_mousePressed = true;
            m_clicked = false;
            // The press picks the row under the pointer, which may be -1, and a new press clears
            // any earlier click.
            m_selectedIndex = CalculateItemAtLocation(e.Y);
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            m_mousePressed = false;
            Refresh();

            MenuItem selectedItem = GetSelectedItem();
            // The release chooses the item only if it is enabled and not a separator, a click
            // occurred, and the pointer is over the row where the press began; dragging to another
            // row chooses nothing.
            if (selectedItem != null && selectedItem.Enabled && selectedItem.Text != SEPERATOR_STRING &&
                m_selectedIndex == CalculateItemAtLocation(e.Y) && m_clicked) {
                OnMenuListClosing(selectedItem);
            }
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);

            m_clicked = true;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);

            // Enter chooses the highlighted item, Escape closes with no item, and Up and Down move
            // the highlight while skipping separators.
            switch ((Keys)e.KeyValue) {
                case Keys.Enter:
                    MenuItem selectedItem = GetSelectedItem();
                    if (selectedItem != null && selectedItem.Enabled && selectedItem.Text != SEPERATOR_STRING) {
                        OnMenuListClosing(selectedItem);
                    }
                    break;

                case Keys.Escape:
                    OnMenuListClosing(null);
                    break;

                case Keys.Up:
                    // Steps up at most Count times, wrapping from the first item to the last, and
                    // stops at the first non-separator; if every item is a separator, it ends on
                    // one of them after Count steps.
                    for (int i = 0; i < m_items.Count; ++i) {
                        m_selectedIndex = (m_selectedIndex > 0) ? m_selectedIndex - 1 : m_items.Count - 1;
                        MenuItem menuItem = GetSelectedItem();
                        if (menuItem.Text != SEPERATOR_STRING) {
                            break;
                        }
                    }

                    if (m_verticalScrollBar != null) {
                        // If the new row is outside the visible window, it is scrolled to the top
                        // of the view.
                        if ((m_selectedIndex < m_verticalScrollBar.Value) ||
                            (m_selectedIndex >= (m_verticalScrollBar.Value + m_verticalScrollBar.InnerRange))) {
                            m_verticalScrollBar.Value = m_selectedIndex;
                        }
                    }
                    Refresh();
                    break;

                case Keys.Down:
                    for (int i = 0; i < m_items.Count; ++i) {
                        // Steps down at most Count times, wrapping from the last item to 0, and
                        // skips separators in the same way.
                        m_selectedIndex = (m_selectedIndex < (m_items.Count - 1)) ? m_selectedIndex + 1 : 0;
                        MenuItem menuItem = GetSelectedItem();
                        if (menuItem.Text != SEPERATOR_STRING) {
                            break;
                        }
                    }
                    if (m_verticalScrollBar != null) {
                        if ((m_selectedIndex < m_verticalScrollBar.Value) ||
                            (m_selectedIndex >= (m_verticalScrollBar.Value + m_verticalScrollBar.InnerRange))) {
                            // Scrolls so the highlighted row is the last one visible; for example,
                            // with InnerRange 5 and index 7, Value becomes 3, showing rows 3 to 7.
                            m_verticalScrollBar.Value = m_selectedIndex - m_verticalScrollBar.InnerRange + 1;
                        }
                    }
                    Refresh();
                    break;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            // Do nothing.
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Graphics graphics = BackBuffer.GetGraphics();
            graphics.FillRectangle(Painter.GetSolidBrush(Theme.WhiteColor), 0, 0, Width, Height);

            int top = 0;
            // count is the exclusive end index of the rows to draw, capped at the number of items.
            int startIndex = (m_verticalScrollBar != null) ? m_verticalScrollBar.Value : 0;
            int count = Math.Min(startIndex + CalculateVisibleItemCount(), m_items.Count);

            for (int i = startIndex; i < count; ++i) {
                DrawItem(graphics, m_items[i], top, i == m_selectedIndex);
                // This row advance has to match the rule used by CalculateItemAtLocation and
                // CalculateVisibleItemCount, or hits would land on the wrong rows.
                top += (m_verticalScrollBar == null && m_items[i].Text == SEPERATOR_STRING) ? ITEM_HEIGHT / 2 : ITEM_HEIGHT;
            }

            for (int i = 0; i < BORDER_THICKNESS; ++i) {
                graphics.DrawRectangle(Painter.GetPen(Theme.BorderColor), i, i, Width - i - i - 1, Height - i - i - 1);
            }

            BackBuffer.DrawTo(e.Graphics, Width, Height);
        }

        private void DrawItem(Graphics graphics, MenuItem menuItem, int top, bool selected) {
            if (selected && menuItem.Text != SEPERATOR_STRING) {
                // The highlight is dark while the mouse is held and light otherwise; separators
                // are never highlighted.
                graphics.FillRectangle((m_mousePressed) ? Painter.GetSolidBrush(Theme.DarkColor) : Painter.GetSolidBrush(Theme.LightColor), 1, top + 1, Width - 2, ITEM_HEIGHT - 1);
            }

            if (menuItem.Checked) {
                int mid = ITEM_HEIGHT / 2;
                int half = CHECKMARK_SIZE / 2;
                float width = CHECKMARK_THICKNESS;
                // Draws a two-segment tick from the left middle, down by half, then up to half
                // above the middle, in the left margin before TEXT_LEFT.
                graphics.DrawLines(Painter.GetPen(menuItem.Enabled ? Theme.BlackColor : Theme.DarkestColor, width), new Point[] {
                    new Point(CHECKMARK_LEFT, top + mid),
                    new Point(CHECKMARK_LEFT + half, top + mid + half),
                    new Point(CHECKMARK_LEFT + half + half + half, top + mid - half),
                });
            }

            if (menuItem.Text == SEPERATOR_STRING) {
                // The line is drawn through the middle of the separator row, which is a quarter of
                // ITEM_HEIGHT when rows are half height and half of it when a scroll bar makes the
                // row full height.
                int middle = (m_verticalScrollBar == null) ? ITEM_HEIGHT / 4 : ITEM_HEIGHT / 2;
                int left = TEXT_LEFT / 2;
                graphics.DrawLine(Painter.GetPen(Theme.BlackColor, SEPERATOR_THICKNESS), left, top + middle, Width - left - 1, top + middle);
            } else {
                SizeF size = graphics.MeasureString(menuItem.Text, Font);
                // The text is centred vertically in the row, and NoClip lets it draw past the
                // layout rectangle.
                graphics.DrawString(menuItem.Text, Font, Painter.GetSolidBrush(menuItem.Enabled ? Theme.BlackColor : Theme.DarkestColor),
                    new Rectangle(TEXT_LEFT, top + (ITEM_HEIGHT - (int)size.Height) / 2, Width, (int)size.Height), m_stringFormatNoClip);
            }
        }

        private MenuItem GetSelectedItem() {
            if (m_selectedIndex < 0 || m_selectedIndex >= m_items.Count) {
                return null;
            }

            return m_items[m_selectedIndex];
        }

        private int CalculateItemAtLocation(int y) {
            // Without a scroll bar, heights are added up until they pass y; for example, with
            // items A, "-" and B and y = 30, the total reaches 24 (not past), then 36, so row 1 is
            // returned. With a scroll bar, y = 50 and Value 2 give 50 / 24 + 2 = 4.
            int index = 0;
            if (m_verticalScrollBar == null) {
                int height = 0;
                foreach (MenuItem menuItem in m_items) {
                    height += (menuItem.Text == SEPERATOR_STRING) ? ITEM_HEIGHT / 2 : ITEM_HEIGHT;
                    if (height > y) {
                        break;
                    }
                    ++index;
                }
            } else {
                index = y / ITEM_HEIGHT;
                index += m_verticalScrollBar.Value;
            }
            // A point below the last item gives -1.
            if (index >= m_items.Count) {
                return -1;
            }
            return index;
        }

        private int CalculateVisibleItemCount() {
            int tempHeight = 0;
            int startIndex = (m_verticalScrollBar != null) ? m_verticalScrollBar.Value : 0;
            int endIndex = startIndex;

            // With a scroll bar the loop ignores the item count and counts every full-height row
            // that starts within Height, including a partly shown one; Height 100 and ITEM_HEIGHT
            // 24 give 5. Without a scroll bar it stops at the last item.
            while (tempHeight < Height && (m_verticalScrollBar != null || endIndex < m_items.Count)) {
                tempHeight += (m_verticalScrollBar == null && m_items[endIndex].Text == SEPERATOR_STRING) ? ITEM_HEIGHT / 2 : ITEM_HEIGHT;
                ++endIndex;
            }

            return endIndex - startIndex;
        }

        private void OnMenuListClosing(MenuItem menuItem) {
            // Listeners are told first, and the item's Click handlers run afterwards; a null item
            // signals a cancel and raises no Click.
            if (MenuListClosing != null) {
                MenuListClosing(this, new MenuCloseEventArgs(menuItem));
            }

            // Workaround for System.Windows.Forms.MenuItem.OnClick being an internal method.
            if (menuItem != null) {
                m_onClickMethodInfo.Invoke(menuItem, new object[] { EventArgs.Empty });
            }
        }

        private void ScrollBarValueChanged(object sender, ValueChangedEventArgs e) {
            Refresh();
        }
    }
}
