/*
 * Shows items as fixed-height rows painted into the shared BackBuffer and then copied to the
 * screen. m_selectedIndex is the selected row, with -1 for none. An optional scroll bar's Value is
 * the first visible index, InnerRange the count of fully visible rows and OuterRange the item
 * count. Mouse presses arrive through WinProcHook, which selects the row and sets the per-press
 * flags; OnMouseUp then reads those flags to toggle a check or raise ItemActivate. Dragging a
 * pressed row sideways slides text too wide for it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// A list of selectable items
	/// </summary>
	public class SelectionList : Control
	{
		/// <summary>
		/// Widens the measured text width by 30% so the slide runs a little past the text's end.
		/// For example, 200 px of text gives a 260 px strip.
		/// </summary>
		private const float SLIDE_OVERHEAD_FACTOR =	1.3F;
		private const int ITEM_FONT_SIZE =			8;

		private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);
		/// <summary>
		/// Every row has this height. Row tops, the visible count and the hit test all divide or
		/// multiply by it.
		/// </summary>
		private static readonly int ITEM_HEIGHT = DpiHelper.ScaleY(30);
		private static readonly int HORIZONTAL_OFFSET = DpiHelper.ScaleX(2);
		private static readonly int TEXT_HEADER_TOP = DpiHelper.ScaleY(1);
		private static readonly int TEXT_CENTER_TOP = DpiHelper.ScaleY(8);
		private static readonly int TEXT_FOOTER_TOP = DpiHelper.ScaleY(15);
		private static readonly int IMAGE_SIZE = DpiHelper.Scale(16);
		private static readonly int CHECKBOX_SIZE = DpiHelper.Scale(16);
		private static readonly int CHECKMARK_SIZE = DpiHelper.Scale(8);
		private static readonly int CHECKMARK_THICKNESS = DpiHelper.Scale(2);
		
		#region Fields

		/// <summary>
		/// Set between BeginUpdate and EndUpdate. While set, OnPaint draws nothing and
		/// RefreshScrollBar does nothing.
		/// </summary>
		private bool m_ignoreRefresh;
		/// <summary>
		/// Set by WinProcHook only when a double click lands on the row that was already selected;
		/// cleared on every press and when a context menu pops up.
		/// </summary>
		private bool m_doubleClicked;
		/// <summary>
		/// True from a press until mouse up or loss of focus. It gives the selected row the darker
		/// color and enables sliding.
		/// </summary>
		private bool m_mousePressed;
		/// <summary>
		/// Set by OnClick and cleared on every press. It gates toggling the check box in OnMouseUp.
		/// </summary>
		private bool m_clicked;

		/// <summary>
		/// Current horizontal offset, in pixels, into the slid row's text strip. It is reset to 0
		/// on each press.
		/// </summary>
		private float m_currentItemSlide;
		/// <summary>
		/// Pixels of slide per pixel of mouse movement. It is fixed when a drag starts from an
		/// offset of 0.
		/// </summary>
		private float m_slideFactor;

		/// <summary>
		/// Pointer position from the press or the previous move. Each move slides by the difference
		/// from it.
		/// </summary>
		private Point m_mousePosition;

		private SelectionListItemCollection m_itemCollection;
		private VerticalScrollBar m_verticalScrollBar;

		private Font m_itemHeaderFont;
		private Font m_itemFooterFont;

		private bool m_checkBoxes;
		private Color m_tranparentImageColor;

		private ImageAttributes m_imageAttributes;
		private StringFormat m_stringFormatNoClip;

		private int m_selectedIndex;

		private WinProcHook m_winProcHook;

		#endregion

		#region Initialization

		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectionList()
		{
			TabStop = false;
			m_itemCollection = new SelectionListItemCollection(this);
			m_itemHeaderFont = new Font(Font.Name, ITEM_FONT_SIZE, FontStyle.Bold);
			m_itemFooterFont = new Font(Font.Name, ITEM_FONT_SIZE, FontStyle.Regular);
			m_imageAttributes = new ImageAttributes();
			m_stringFormatNoClip = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap);
			m_selectedIndex = -1;
			// Routes this control's window messages to the WinProcHook method below. It is
			// disposed with the control.
			m_winProcHook = new WinProcHook(this, WinProcHook);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the items contained in the list
		/// </summary>
		public SelectionListItemCollection Items
		{
			get { return m_itemCollection; }
		}

		/// <summary>
		/// Gets or sets the vertical scroll bar attached to the list
		/// </summary>
		public VerticalScrollBar VerticalScrollBar
		{
			get { return m_verticalScrollBar; }
			// Unsubscribes from the previous bar before swapping, so that bar no longer repaints
			// this list. Ranges are set by OnResize and RefreshScrollBar, not here.
			set
			{
				if (m_verticalScrollBar != null)
				{
					m_verticalScrollBar.ValueChanged -= new EventHandler<ValueChangedEventArgs>(ScrollBarValueChanged);
				}

				m_verticalScrollBar = value;

				if (m_verticalScrollBar != null)
				{
					m_verticalScrollBar.ValueChanged += new EventHandler<ValueChangedEventArgs>(ScrollBarValueChanged);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether check boxes are displayed next to the items
		/// </summary>
		public bool CheckBoxes
		{
			get { return m_checkBoxes; }
			set
			{
				m_checkBoxes = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the color treated as transparent in item images
		/// </summary>
		public Color TransparentImageColor
		{
			get { return m_tranparentImageColor; }
			set
			{
				m_tranparentImageColor = value;
				// Equal low and high keys make exactly this color transparent wherever DrawItem
				// draws item images with m_imageAttributes.
				m_imageAttributes.SetColorKey(m_tranparentImageColor, m_tranparentImageColor);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected item
		/// </summary>
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set
			{
				// Clamps to the range -1 to Count-1. For example, with 5 items, 10 becomes 4 and
				// -7 becomes -1; an empty list always gives -1. SelectedIndexChanged is not raised
				// here.
				m_selectedIndex = Math.Max(Math.Min(value, m_itemCollection.Count - 1), -1);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets the selected item, or null if none is selected
		/// </summary>
		public SelectionListItem FocusedItem
		{
			get
			{
				if (m_selectedIndex < 0 || m_selectedIndex >= m_itemCollection.Count)
				{
					return null;
				}

				return m_itemCollection[m_selectedIndex];
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Notifies the control that new items are being added so
		/// repainting can be deferred until EndUpdate() is called.
		/// </summary>
		public void BeginUpdate()
		{
			m_ignoreRefresh = true;
		}

		/// <summary>
		/// Notifies the control that new items have been added, and it should
		/// resume repaint.
		/// </summary>
		public void EndUpdate()
		{
			// The flag is cleared first because RefreshScrollBar returns early while it is set.
			m_ignoreRefresh = false;
			RefreshScrollBar();
			Refresh();
		}

		/// <summary>
		/// Scrolls the SelectionList to the item corresponding to the specified index
		/// </summary>
		/// <param name="index">The index pointing to the item you want to scroll to</param>
		public void ScrollTo(int index)
		{
			// Clamps to 0 to Count-1; an empty list gives -1. The list scrolls only when the item
			// lies outside the visible window from Value to Value+InnerRange-1, and then it
			// becomes the top row.
			m_selectedIndex = Math.Min(Math.Max(index, 0), m_itemCollection.Count - 1);

			if (m_verticalScrollBar != null)
			{
				if (m_selectedIndex < m_verticalScrollBar.Value || m_selectedIndex >= m_verticalScrollBar.Value + m_verticalScrollBar.InnerRange)
				{
					m_verticalScrollBar.Value = m_selectedIndex;
				}
			}

			Refresh();
		}

		public override ContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu;
			}
			// Detaches from the old menu before the swap. Popup and Closed are hooked only when
			// the menu is a ContextMenuEx: Popup clears the double-click flag and Closed gives
			// focus back to the list.
			set
			{
				if (base.ContextMenu is ContextMenuEx)
				{
					base.ContextMenu.Popup -= new EventHandler(ContextMenuPopup);
					((ContextMenuEx)base.ContextMenu).Closed -= new EventHandler<EventArgs>(ContextMenuClosed);
				}

				base.ContextMenu = value;

				if (base.ContextMenu is ContextMenuEx)
				{
					base.ContextMenu.Popup += new EventHandler(ContextMenuPopup);
					((ContextMenuEx)base.ContextMenu).Closed += new EventHandler<EventArgs>(ContextMenuClosed);
				}
			}
		}

		#endregion

		#region Overridden methods

		protected override void Dispose(bool disposing)
		{
			// Removes the handlers on the context menu and scroll bar, disposes the fonts, the
			// string format, the image attributes and the hook, and nulls each field.
			base.Dispose(disposing);

			if (disposing)
			{
				if (base.ContextMenu is ContextMenuEx)
				{
					base.ContextMenu.Popup -= new EventHandler(ContextMenuPopup);
					((ContextMenuEx)base.ContextMenu).Closed -= new EventHandler<EventArgs>(ContextMenuClosed);
				}

				if (m_itemHeaderFont != null)
				{
					m_itemHeaderFont.Dispose();
					m_itemHeaderFont = null;
				}

				if (m_itemFooterFont != null)
				{
					m_itemFooterFont.Dispose();
					m_itemFooterFont = null;
				}

				if (m_stringFormatNoClip != null)
				{
					m_stringFormatNoClip.Dispose();
					m_stringFormatNoClip = null;
				}
				
				if (m_imageAttributes != null)
				{
					m_imageAttributes.Dispose();
					m_imageAttributes = null;
				}

				if (m_verticalScrollBar != null)
				{
					m_verticalScrollBar.ValueChanged -= new EventHandler<ValueChangedEventArgs>(ScrollBarValueChanged);
					m_verticalScrollBar = null;
				}

				if (m_winProcHook != null)
				{
					m_winProcHook.Dispose();
					m_winProcHook = null;
				}
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			// Clearing the press here stops the row from staying in the pressed color and ends any
			// slide.
			m_mousePressed = false;
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			if (m_verticalScrollBar != null)
			{
				// Only fully visible rows count. For example, a height of 100 with 30 px rows
				// gives 3.
				m_verticalScrollBar.InnerRange = CalculateVisibleItemCount();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// While a focused row is pressed, horizontal drags slide its text when the text is
			// wider than the space left after the check box and image. The row is redrawn directly
			// on screen.
			SelectionListItem selectionListItem = FocusedItem;

			// if the mouse is pressed then we need to redraw the selected row
			if (Focused && m_mousePressed && selectionListItem != null)
			{
				SizeF headerSize = BackBuffer.GetGraphics().MeasureString(selectionListItem.Header, m_itemHeaderFont);
				SizeF footerSize = BackBuffer.GetGraphics().MeasureString(selectionListItem.Footer, m_itemFooterFont);

				// Example: header 200 px and footer 150 px give 260. With check boxes and an
				// image, the offset is 2+18+18=38 (unscaled), so a 200 px wide list leaves 162 and
				// 98 px stay hidden.
				int fullContentWidth = (int)(Math.Max(headerSize.Width, footerSize.Width) * SLIDE_OVERHEAD_FACTOR);
				int offsetContentWidth = HORIZONTAL_OFFSET + (m_checkBoxes ? CHECKBOX_SIZE + HORIZONTAL_OFFSET : 0) + (selectionListItem.Image != null ? IMAGE_SIZE + HORIZONTAL_OFFSET : 0);
				int sliceContentWidth = fullContentWidth - (Width - offsetContentWidth);

				if (sliceContentWidth > 0)
				{
					// move the entire item by the same amount as the mouse
					m_slideFactor = m_currentItemSlide == 0 ? (float)sliceContentWidth / (float)Math.Max(m_mousePosition.X, 1) : m_slideFactor;
					// Moving left raises the offset and moving right lowers it, clamped to 0
					// through the hidden width. For example, moving from 49 to 39 with factor 2
					// adds 20.
					m_currentItemSlide = Math.Max(Math.Min(m_currentItemSlide + (m_mousePosition.X - e.X) * m_slideFactor, sliceContentWidth), 0);

					// and redraw the row that has been selected
					int itemBuffer = ITEM_HEIGHT - BORDER_THICKNESS;

					// The text is drawn at x 0 over the pressed-row color, with the same header,
					// footer and centering choices as DrawItem.
					using (Bitmap image = new Bitmap(fullContentWidth, itemBuffer))
					{
						using (Graphics buffer = Graphics.FromImage(image))
						{
							buffer.FillRectangle(Painter.GetSolidBrush(Theme.DarkColor), 0, 0, fullContentWidth, itemBuffer);

							if (!string.IsNullOrEmpty(selectionListItem.Footer))
							{
								buffer.DrawString(selectionListItem.Footer, m_itemFooterFont, Painter.GetSolidBrush(selectionListItem.TextColor), 0, TEXT_FOOTER_TOP);

								if (!string.IsNullOrEmpty(selectionListItem.Header))
								{
									buffer.DrawString(selectionListItem.Header, m_itemHeaderFont, Painter.GetSolidBrush(selectionListItem.TextColor), 0, TEXT_HEADER_TOP);
								}
							}
							else if (!string.IsNullOrEmpty(selectionListItem.Header))
							{
								buffer.DrawString(selectionListItem.Header, m_itemHeaderFont, Painter.GetSolidBrush(selectionListItem.TextColor), 0, TEXT_CENTER_TOP);
							}

							int scrollbarValue = m_verticalScrollBar != null ? m_verticalScrollBar.Value : 0;
							// Screen top of the selected row. The height is cut so a partly
							// visible bottom row does not cover the list's bottom border.
							int itemTop = ITEM_HEIGHT * (m_selectedIndex - scrollbarValue) + BORDER_THICKNESS;
							int itemHeight = Math.Min(itemBuffer, Height - itemTop - BORDER_THICKNESS);

							// Drawn straight onto the control, bypassing BackBuffer; the next
							// Refresh repaints the row normally.
							using (Graphics graphics = CreateGraphics())
							{
								//					dest     width/height   source
								graphics.DrawImage(image, offsetContentWidth, itemTop, new Rectangle((int)Math.Round(m_currentItemSlide), 0, Math.Min(fullContentWidth, Width-offsetContentWidth-BORDER_THICKNESS), itemHeight), GraphicsUnit.Pixel);
							}
						}
					}
				}
			}

			// save away the last mouse position for calculating the next amount to scroll by
			m_mousePosition = new Point(e.X, e.Y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			m_mousePressed = false;
			// Repaints first, so the row drops the pressed color and its slid text goes back to
			// the normal layout.
			Refresh();

			// Acts only when the release is over the pressed row. The check toggles only if
			// OnClick ran since the press, and ItemActivate fires only after a double click on the
			// already-selected row.
			if (m_selectedIndex != -1 && m_selectedIndex == CalculateItemAtLocation(e.Y))
			{
				SelectionListItem selectionListItem = FocusedItem;

				if (selectionListItem != null)
				{
					if (m_checkBoxes && m_clicked)
					{
						selectionListItem.Check = !selectionListItem.Check;
					}

					if (m_doubleClicked)
					{
						OnItemActivate();
					}
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			m_clicked = true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Enter activates the selected item. Up and Down move the selection by one, scroll if
			// needed, repaint, and raise SelectedIndexChanged.
			switch ((Keys)e.KeyValue)
			{
				case Keys.Enter:
					SelectionListItem selectionListItem = FocusedItem;
					
					if (selectionListItem != null)
					{
						OnItemActivate();
					}

					break;

				case Keys.Up:
					if (m_selectedIndex > 0)
					{
						m_selectedIndex = Math.Min(m_selectedIndex - 1, m_itemCollection.Count - 1);

						if (m_verticalScrollBar != null)
						{
							// When the new item is above the window, it becomes the top row.
							if (m_selectedIndex < m_verticalScrollBar.Value || m_selectedIndex >= m_verticalScrollBar.Value + m_verticalScrollBar.InnerRange)
							{
								m_verticalScrollBar.Value = m_selectedIndex;
							}
						}

						Refresh();
						OnSelectedIndexChanged();
					}
					break;

				case Keys.Down:
					if (m_selectedIndex <  m_itemCollection.Count - 1)
					{
						m_selectedIndex++;

						if (m_verticalScrollBar != null)
						{
							if (m_selectedIndex < m_verticalScrollBar.Value || m_selectedIndex >= m_verticalScrollBar.Value + m_verticalScrollBar.InnerRange)
							{
								// When the new item is below the window, it becomes the bottom
								// row. For example, InnerRange 3 and index 5 give Value 3, which
								// shows rows 3 to 5.
								m_verticalScrollBar.Value = m_selectedIndex - m_verticalScrollBar.InnerRange + 1;
							}
						}

						Refresh();
						OnSelectedIndexChanged();
					}
					break;
			}
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!m_ignoreRefresh)
			{
				base.OnPaint(e);

				Graphics graphics = BackBuffer.GetGraphics();

				// erase background to white
				graphics.FillRectangle(Painter.GetSolidBrush(Enabled ? Theme.WhiteColor : Theme.LightestColor), 0, 0, Width, Height);

				// draw each item
				int scrollbarValue = m_verticalScrollBar != null ? m_verticalScrollBar.Value : 0;
				// Draws one row past the full visible count for a partly visible row, capped at
				// the item count. For example, Value 4, 3 visible rows and 6 items give rows 4 and
				// 5.
				int last = Math.Min(scrollbarValue + CalculateVisibleItemCount() + 1, (m_itemCollection.Count));

				for (int i = scrollbarValue; i < last; i++)
				{
					DrawItem(graphics, m_itemCollection[i], ITEM_HEIGHT * (i - scrollbarValue) + BORDER_THICKNESS, i == m_selectedIndex); 
				}

				// draw the border
				for (int i = 0; i < BORDER_THICKNESS; i++)
				{
					graphics.DrawRectangle(Painter.GetPen(Theme.BorderColor), i, i, Width - i - i - 1, Height - i - i - 1);
				}

				// commit changes to screen
				BackBuffer.DrawTo(e.Graphics, Width, Height);
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Called by the collection and by EndUpdate. OuterRange follows the item count, and Value
		/// is pulled back so the last page is full. For example, 10 items, InnerRange 3 and Value 9
		/// give Value 7.
		/// </summary>
		internal void RefreshScrollBar()
		{
			if (m_verticalScrollBar != null && !m_ignoreRefresh)
			{
				m_verticalScrollBar.OuterRange = m_itemCollection.Count;

				if (m_verticalScrollBar.Value >  m_verticalScrollBar.OuterRange - m_verticalScrollBar.InnerRange)
				{
					m_verticalScrollBar.Value = m_verticalScrollBar.OuterRange - m_verticalScrollBar.InnerRange;
				}
			}
		}

		/// <summary>
		/// Lays out the row from left to right: check box, image, then text, advancing left past
		/// each element drawn. The highlight appears only when the list is enabled and the row is
		/// selected, darker while pressed.
		/// </summary>
		private void DrawItem(Graphics graphics, SelectionListItem selectionListItem, int top, bool selected)
		{
			// background color
			if (Enabled)
			{
				if (selected)
				{
					graphics.FillRectangle(m_mousePressed ? Painter.GetSolidBrush(Theme.DarkColor) : Painter.GetSolidBrush(Theme.LightColor), 0, top, Width, ITEM_HEIGHT);
				}
			}

			// start painting from left
			int left = HORIZONTAL_OFFSET;

			// draw checkbox
			if (m_checkBoxes)
			{
				// An outer black frame BORDER_THICKNESS pixels thick, then an inner frame of the
				// same thickness in the darkest color, each pass inset by one pixel.
				for (int i = 0; i < BORDER_THICKNESS; i++)
				{
					graphics.DrawRectangle(Painter.GetPen(Theme.BlackColor), new Rectangle(left + i, top + (ITEM_HEIGHT - CHECKBOX_SIZE) / 2 + i, CHECKBOX_SIZE - i - i - 1, CHECKBOX_SIZE - i - i - 1));
				}

				for (int i = BORDER_THICKNESS; i < BORDER_THICKNESS * 2; i++)
				{
					graphics.DrawRectangle(Painter.GetPen(Theme.DarkestColor), new Rectangle(left + i, top + (ITEM_HEIGHT - CHECKBOX_SIZE) / 2 + i, CHECKBOX_SIZE - i - i - 1, CHECKBOX_SIZE - i - i - 1));
				}

				if (selectionListItem.Check)
				{
					// Three points form the tick: down from the row's middle, then up to the
					// right. With CHECKMARK_SIZE 8 they sit at x offsets 0, 4 and 12, and y
					// offsets 0, +4 and -4.
					int middleHeight = ITEM_HEIGHT / 2;
					int halfCheckMarkSize = CHECKMARK_SIZE / 2;
					int checkMarkLeft = left + BORDER_THICKNESS * 2;

					graphics.DrawLines(
						Painter.GetPen(Theme.BlackColor, CHECKMARK_THICKNESS),
						new[] {
							new Point(checkMarkLeft, top + middleHeight),
							new Point(checkMarkLeft + halfCheckMarkSize, top + middleHeight + halfCheckMarkSize),
							new Point(checkMarkLeft + halfCheckMarkSize * 2 + halfCheckMarkSize, top + middleHeight - halfCheckMarkSize)});
				}

				left += CHECKBOX_SIZE + HORIZONTAL_OFFSET;
			}

			// draw icon
			if (selectionListItem.Image != null)
			{
				// Scales the whole image into an IMAGE_SIZE square, centered vertically, and
				// applies the transparent color key.
				graphics.DrawImage(
					selectionListItem.Image,
					new Rectangle(left, top + (ITEM_HEIGHT - IMAGE_SIZE) / 2, IMAGE_SIZE, IMAGE_SIZE),
					0,
					0,
					selectionListItem.Image.Width,
					selectionListItem.Image.Height,
					GraphicsUnit.Pixel,
					m_imageAttributes);

				left += IMAGE_SIZE + HORIZONTAL_OFFSET;
			}

			// draw text
			if (!string.IsNullOrEmpty(selectionListItem.Footer))
			{
				// Line height comes from measuring "A", so it does not depend on the text. Header
				// and footer are drawn without wrapping or clipping in one-line rectangles.
				SizeF footerSize = graphics.MeasureString("A", m_itemFooterFont);
				graphics.DrawString(
					selectionListItem.Footer,
					m_itemFooterFont,
					Painter.GetSolidBrush(selectionListItem.TextColor),
					new Rectangle(left, top + TEXT_FOOTER_TOP, Width - left - HORIZONTAL_OFFSET, (int)footerSize.Height),
					m_stringFormatNoClip);

				SizeF HeaderSize = graphics.MeasureString("A", m_itemHeaderFont);

				if (!string.IsNullOrEmpty(selectionListItem.Header))
				{
					graphics.DrawString(
						selectionListItem.Header,
						m_itemHeaderFont,
						Painter.GetSolidBrush(selectionListItem.TextColor),
						new Rectangle(left, top + TEXT_HEADER_TOP, Width - left - HORIZONTAL_OFFSET, (int)HeaderSize.Height),
						m_stringFormatNoClip);
				}
			}
			else if (!string.IsNullOrEmpty(selectionListItem.Header))
			{
				// A header that fits on one line is centered vertically at TEXT_CENTER_TOP. A
				// wider header starts at TEXT_HEADER_TOP in a rectangle two lines tall, so it can
				// wrap onto a second line.
				SizeF HeaderSize = graphics.MeasureString(selectionListItem.Header, m_itemHeaderFont);
				int textTop = TEXT_HEADER_TOP;

				if (HeaderSize.Width <= Width - left - HORIZONTAL_OFFSET)
				{
					textTop = TEXT_CENTER_TOP;
				}

				graphics.DrawString(
					selectionListItem.Header,
					m_itemHeaderFont,
					Painter.GetSolidBrush(selectionListItem.TextColor),
					new Rectangle(left, top + textTop, Width - left - HORIZONTAL_OFFSET, (int)HeaderSize.Height * 2)
				);
			}

			// draw bottom border line
			for (int borderThick = 1; borderThick <= BORDER_THICKNESS; borderThick++)
			{
				// Draws BORDER_THICKNESS lines upward from the row's bottom edge.
				graphics.DrawLine(Painter.GetPen(Theme.BorderColor), 0, top + ITEM_HEIGHT - borderThick, Width, top + ITEM_HEIGHT - borderThick);
			}
		}

		private int CalculateVisibleItemCount()
		{
			// Integer division counts only whole rows. For example, 100 / 30 = 3.
			return Height / ITEM_HEIGHT;
		}

		/// <summary>
		/// Converts a y position into an item index by adding the scroll offset. For example, y=65
		/// with 30 px rows and Value 2 gives 4. Returns -1 for positions past the last item.
		/// </summary>
		private int CalculateItemAtLocation(int y)
		{
			int itemIndex = y / ITEM_HEIGHT;

			if (m_verticalScrollBar != null)
			{
				itemIndex += m_verticalScrollBar.Value;
			}

			if (itemIndex >= m_itemCollection.Count)
			{
				return -1;
			}

			return itemIndex;
		}

		#endregion

		#region Events

		/// <summary>
		/// Event fired when an item is activated.
		/// </summary>
		public event EventHandler ItemActivate;

		/// <summary>
		/// Event fired when the focused item changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		private void OnItemActivate()
		{
			if (ItemActivate != null)
			{
				ItemActivate(this, EventArgs.Empty);
			}
		}

		private void OnSelectedIndexChanged()
		{
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		private void ScrollBarValueChanged(object sender, ValueChangedEventArgs e)
		{
			Refresh();
		}

		private void ContextMenuClosed(object sender, EventArgs e)
		{
			Focus();
		}

		private void ContextMenuPopup(object sender, EventArgs e)
		{
			m_doubleClicked = false;
		}

		#endregion

		#region WinProc hook

		/// <summary>
		/// On a left button down or double click, resets the per-press state, takes focus and
		/// selects the row under the pointer, which may be -1. It then repaints in the pressed
		/// color and raises SelectedIndexChanged only if the index changed. handled is left as
		/// passed in.
		/// </summary>
		private int WinProcHook(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			const uint WM_LBUTTONDOWN = 0x0201;
			const uint WM_LBUTTONDBLCLK	= 0x0203;

			if (msg == WM_LBUTTONDOWN || msg == WM_LBUTTONDBLCLK)
			{
				m_clicked = false;
				m_doubleClicked = false;
				m_mousePressed = true;
				m_currentItemSlide = 0;

				int oldSelectedIndex = m_selectedIndex;
				Focus();
				m_mousePosition = PlatformInvoke.LParamToPoint(lParam);
				m_selectedIndex = CalculateItemAtLocation(m_mousePosition.Y);

				Refresh();

				if (oldSelectedIndex != m_selectedIndex)
				{
					OnSelectedIndexChanged();
				}

				// A double click counts only when the second click hits the row the first click
				// had already selected.
				if (msg == WM_LBUTTONDBLCLK && m_selectedIndex != -1 && oldSelectedIndex == m_selectedIndex)
				{
					m_doubleClicked = true;
				}
			}

			return 0;
		}

		#endregion
	}
}
