/*
 * Shows the selected MenuItem's text in a white box with a gradient arrow button along the right
 * edge, and opens a MenuPopup listing Items when the box is pressed and released. A press marks
 * the box as pressed. The release, if it lands inside the bounds and no popup is already open,
 * builds a popup from the shared Items collection and places it just below the control within the
 * parent form. When the popup closes, HandleMenuPopupClosing takes the chosen item, if any, as the
 * new selection and raises SelectedIndexChanged only when the selection actually changed.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Controls {
    /// <summary>
    /// Displays a menu item as a combo box.  The dropdown is displayed
    /// in a modal popup that looks like a combo box dropdown.
    /// </summary>
    public class BoxMenu : Control {
        private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);
        private static readonly int TEXT_LEFT = DpiHelper.ScaleX(4);

        /// <summary>
        /// The same collection instance is handed to MenuPopup.BuildMenu, so each popup lists the
        /// current contents of Items.
        /// </summary>
        private Collection<MenuItem> m_items;
        private bool m_pressed;
        private MenuItem m_selectedItem;
        /// <summary>
        /// Non-null only while a popup is open; it stops a second popup from opening and keeps the
        /// arrow drawn pointing up.
        /// </summary>
        private MenuPopup m_menuPopup;

        /// <summary>
        /// Occurs when the selected index changes.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoxMenu"/> class.
        /// </summary>
        public BoxMenu() {
            TabStop = false;
            m_items = new Collection<MenuItem>();
        }

        /// <summary>
        /// Gets the collection of possible selections.
        /// </summary>
        public Collection<MenuItem> Items {
            get { return m_items; }
        }

        /// <summary>
        /// Gets or sets the currently selected menu item.
        /// </summary>
        /// <value>The selected item.</value>
        public MenuItem SelectedItem {
            get { return m_selectedItem; }
            // Null clears the selection, but an item that is not in Items is ignored and the old
            // selection stays; neither setter raises SelectedIndexChanged.
            set {
                if (value == null) {
                    m_selectedItem = null;
                    Invalidate();
                    return;
                }

                if (m_items.Contains(value)) {
                    m_selectedItem = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        /// <value>The index of the selected.</value>
        public int SelectedIndex {
            // Gives -1 when the selection is null or no longer in Items.
            get { return m_items.IndexOf(m_selectedItem); }
            set {
                // Any negative value clears the selection; a value at or above Items.Count makes
                // the Collection indexer throw.
                m_selectedItem = (value >= 0) ? m_items[value] : null;
                Invalidate();
            }
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            // Repaints so the text and arrow switch between the black and dark colours.
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);

            // Refresh rather than Invalidate, so the pressed gradient and arrow are painted at
            // once, before the button is released.
            m_pressed = true;
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);

            // A popup opens only if the press started on this control, none is open yet, and the
            // pointer is released inside the control's bounds; a release outside the control just
            // cancels the press.
            if (m_pressed && m_menuPopup == null && e.X >= 0 && e.X < Width && e.Y >= 0 && e.Y < Height) {
                Form parentForm = GetParentForm();
                if (parentForm != null) {
                    m_menuPopup = MenuPopup.BuildMenu(parentForm, m_items, Width, false);
                    m_menuPopup.MenuPopupClosing += HandleMenuPopupClosing;
                    MenuPopup.ShowMenu(parentForm, m_menuPopup, CalculatePopupLocation(parentForm, m_menuPopup));
                }
            }
            // The pressed state is cleared on every release, whether or not a popup opened.
            m_pressed = false;
            Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            // Do nothing.
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            Graphics graphics = BackBuffer.GetGraphics();
            // Only the text area is filled; the square of side Height at the right is covered by
            // the gradient button.
            graphics.FillRectangle(Painter.GetSolidBrush(Theme.WhiteColor), 0, 0, Width - Height, Height);
            if (m_selectedItem != null) {
                // Centres the text vertically; an empty or null text measures as zero, so no
                // measuring is done for it.
                SizeF size = String.IsNullOrEmpty(m_selectedItem.Text) ? SizeF.Empty : graphics.MeasureString(m_selectedItem.Text, Font);
                graphics.DrawString(m_selectedItem.Text, Font, Painter.GetSolidBrush(Enabled ? Theme.BlackColor : Theme.DarkColor), TEXT_LEFT, (int)((Height - size.Height) / 2.0f));
            }

            // create gradient button
            GradientPainter.DrawVerticalGradient(
                graphics,
                new Rectangle(Width - Height, 0, Height, Height),
                m_pressed ? Theme.LightGradientColor.End : Theme.LightGradientColor.Start,
                m_pressed ? Theme.LightGradientColor.Start : Theme.LightGradientColor.End);

            // height and width here hold the arrow's centre, not a size; with Width 100 and Height
            // 24 the centre is (88, 12) and triangleSize is 3, so the open arrow is
            // (88,9),(82,15),(94,15) and the closed one points down from (88,15).
            int height = Height / 2;
            int width = Width - height;
            int triangleSize = Height / 8;
            if (m_pressed || m_menuPopup != null) {
                graphics.FillPolygon(Painter.GetSolidBrush(Enabled ? Theme.BlackColor : Theme.DarkColor), new Point[] {
                    new Point(width, height - triangleSize),
                    new Point(width - triangleSize * 2, height + triangleSize),
                    new Point(width + triangleSize * 2, height + triangleSize)
                });
                graphics.DrawPolygon(Painter.GetPen(Enabled ? Theme.BlackColor : Theme.DarkColor), new Point[] {
                    new Point(width, height - triangleSize),
                    new Point(width - triangleSize * 2, height + triangleSize),
                    new Point(width + triangleSize * 2, height + triangleSize)
                });
            } else {
                graphics.FillPolygon(Painter.GetSolidBrush(Enabled ? Theme.BlackColor : Theme.DarkColor), new Point[] {
                    new Point(width, height + triangleSize),
                    new Point(width + triangleSize * 2, height - triangleSize),
                    new Point(width - triangleSize * 2, height - triangleSize)
                });
                graphics.DrawPolygon(Painter.GetPen(Enabled ? Theme.BlackColor : Theme.DarkColor), new Point[] {
                    new Point(width, height + triangleSize),
                    new Point(width + triangleSize * 2, height - triangleSize),
                    new Point(width - triangleSize * 2, height - triangleSize)
                });
            }

            int borderThickness = BORDER_THICKNESS;
            // Each pass draws one nested border rectangle inset by i, plus the vertical line
            // dividing the text area from the button.
            for (int i = 0; i < borderThickness; ++i) {
                graphics.DrawRectangle(Painter.GetPen(Theme.BorderColor), i, i, Width - i - i - 1, Height - i - i - 1);
                graphics.DrawLine(Painter.GetPen(Theme.BorderColor), Width - Height + i, 1, Width - Height + i, Height - 2);
            }

            // Skipping OnPaintBackground loses nothing, because the fill and the gradient together
            // cover the whole control in the back buffer before it is copied to the screen.
            BackBuffer.DrawTo(e.Graphics, Width, Height);
        }

        private void OnSelectedIndexChanged() {
            if (SelectedIndexChanged != null) {
                SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        private Form GetParentForm() {
            // Walks up the parent chain until it finds a Form, and returns null when the control
            // is not inside any form, in which case no popup is shown.
            Control control = Parent;
            Form form = control as Form;
            while (control != null && form == null) {
                control = control.Parent;
                form = control as Form;
            }

            return form;
        }

        private void HandleMenuPopupClosing(object sender, MenuCloseEventArgs e) {
            // The handler is detached before the field is cleared, so the closed popup holds no
            // reference back to this control, and a null field lets the next release open a new
            // popup.
            m_menuPopup.MenuPopupClosing -= HandleMenuPopupClosing;
            m_menuPopup = null;

            // A null MenuItem means the popup was dismissed without a choice, so the current
            // selection is kept.
            if (e.MenuItem != null) {
                MenuItem oldItem = m_selectedItem;
                m_selectedItem = e.MenuItem;
                if (oldItem != m_selectedItem) {
                    OnSelectedIndexChanged();
                }
            }

            Refresh();
        }

        private Point CalculatePopupLocation(Form parentForm, MenuPopup menuPopup) {
            // Turns the control's position into form coordinates by adding each container's
            // offset. The loop ends at the Form that GetParentForm has already found, and the top
            // starts at Bottom - 1 so the popup overlaps the lower border.
            int left = Left;
            int top = Bottom - 1;
            for (Control parent = Parent; !(parent is Form); parent = parent.Parent) {
                left += parent.Left;
                top += parent.Top;
            }

            // The point is pulled left or up so that the whole popup stays inside the form.
            return new Point(Math.Min(left, parentForm.Width - menuPopup.Width), Math.Min(top, parentForm.Height - menuPopup.Height));
        }
    }
}
