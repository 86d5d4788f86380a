using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Control for rendering a rack of devices.
	/// </summary>
	public class RackControl : Control
	{
		#region Constants

		private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);

		#endregion

		#region Members

		/// <summary>
		/// Ignore refresh when this is true.
		/// </summary>
		private bool m_ignoreRefresh = false;

		/// <summary>
		/// Items collection.
		/// </summary>
		private RackControlItemCollection m_itemCollection;

		/// <summary>
		/// Highlight item.
		/// </summary>
		private RackControlItem m_highlightItem;

		/// <summary>
		/// Number of U positions.
		/// </summary>
		private int m_uPositions;

		/// <summary>
		/// Activate items.
		/// </summary>
		private bool m_activateItems;

		/// <summary>
		/// Window proc hook.
		/// </summary>
		private WinProcHook m_winProcHook;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when an item is activated.
		/// </summary>
		public event EventHandler ItemActivate;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Default ctor.
		/// </summary>
		public RackControl()
		{
			TabStop = false;
			m_itemCollection = new RackControlItemCollection(this);
			m_uPositions = 42;
			m_winProcHook = new WinProcHook(this, WinProcHook);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Begins an update.
		/// </summary>
		public void BeginUpdate()
		{
			m_ignoreRefresh = true;
		}

		/// <summary>
		/// Ends an update.
		/// </summary>
		public void EndUpdate()
		{
			m_ignoreRefresh = false;
			Refresh();
		}

		#endregion

		#region Overriden Methods

		/// <summary>
		/// Overriden. Dispose of hook.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (m_winProcHook != null)
				{
					m_winProcHook.Dispose();
					m_winProcHook = null;
				}
			}
		}

		/// <summary>
		/// Overriden. Raise item activate.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (m_activateItems && m_highlightItem != null)
			{
				var uPos = CalculateUPosAtLocation(e.Y);
				if (uPos >= m_highlightItem.BottomUPosition && uPos < m_highlightItem.BottomUPosition + m_highlightItem.UHeight)
				{
					OnItemActivate();
				}
			}
		}

		/// <summary>
		/// Overidden. Trap.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Overriden. Custom paint.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_ignoreRefresh)
			{
				return;
			}
			
			base.OnPaint(e);

			var graphics = BackBuffer.GetGraphics();
			graphics.FillRectangle(Painter.GetSolidBrush(Parent != null ? Parent.BackColor : Theme.WhiteColor), 0, 0, Width, Height);
			var uSpaceHeight = CalculateUSpaceHeight();
			var rackHeight = uSpaceHeight * m_uPositions + BORDER_THICKNESS;
			var rackLeft = DrawUPositions(graphics, uSpaceHeight);
			DrawRackFrame(graphics, uSpaceHeight, rackHeight, rackLeft);
			DrawRackItems(graphics, uSpaceHeight, rackLeft);
			BackBuffer.DrawTo(e.Graphics, Width, Height);
		}

		/// <summary>
		/// Draws the U positions.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="uSpaceHeight"></param>
		/// <returns></returns>
		private int DrawUPositions(Graphics graphics, int uSpaceHeight)
		{
			var maxLeftMargin = 0;
			var solidBrush = Painter.GetSolidBrush(Theme.BlackColor);
			for (var u = 5; u < m_uPositions; u += 5)
			{
				var text = u.ToString(System.Globalization.CultureInfo.CurrentCulture);
				var drawSize = graphics.MeasureString(text, Font);
				maxLeftMargin = Math.Max(maxLeftMargin, (int)drawSize.Width);
				var y = uSpaceHeight * u + (int)drawSize.Height / 2 - uSpaceHeight / 2;
				graphics.DrawString(text, Font, solidBrush, 0.0f, (float)(Height - y));
			}
			return maxLeftMargin;
		}

		/// <summary>
		/// Draws the rack frame.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="uSpaceHeight"></param>
		/// <param name="rackHeight"></param>
		/// <param name="rackLeft"></param>
		private void DrawRackFrame(Graphics graphics, int uSpaceHeight, int rackHeight, int rackLeft)
		{
			graphics.FillRectangle(Painter.GetSolidBrush(Theme.LightestColor), rackLeft, Height - rackHeight, Width - rackLeft, rackHeight);
			var blackPen = Painter.GetPen(Theme.BorderColor);
			for (var u = 1; u < m_uPositions; u++)
			{
				for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
				{
					var y = uSpaceHeight * u + thickness + (Height - rackHeight);
					graphics.DrawLine(blackPen, rackLeft, y, Right, y);
				}
			}
			for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
			{
				graphics.DrawRectangle(blackPen, rackLeft + thickness, Height - rackHeight + thickness, Width - rackLeft - thickness - thickness - 1, rackHeight - thickness - thickness - 1);
			}
		}

		/// <summary>
		/// Draws the rack items.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="uSpaceHeight"></param>
		/// <param name="rackLeft"></param>
		private void DrawRackItems(Graphics graphics, int uSpaceHeight, int rackLeft)
		{
			var blackPen = Painter.GetPen(Theme.BorderColor);
			var darkestSolidBrush = Painter.GetSolidBrush(Theme.DarkestColor);
			var neutralSolidBrush = Painter.GetSolidBrush(Theme.NeutralColor);
			foreach (RackControlItem item in m_itemCollection)
			{
				if (item.FrontMounted && item != m_highlightItem)
				{
					DrawRackItem(graphics, blackPen, item.Reservation ? neutralSolidBrush : darkestSolidBrush,
						item, uSpaceHeight, rackLeft, false);
				}
			}
			if (m_highlightItem != null && m_highlightItem.FrontMounted)
			{
				DrawRackItem(graphics, blackPen, Painter.GetSolidBrush(Color.Khaki),
					m_highlightItem, uSpaceHeight, rackLeft, true);
			}
		}

		/// <summary>
		/// Draws a rack item.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="pen"></param>
		/// <param name="brush"></param>
		/// <param name="item"></param>
		/// <param name="uSpaceHeight"></param>
		/// <param name="rackLeft"></param>
		private void DrawRackItem(Graphics graphics, Pen pen, Brush brush, RackControlItem item, int uSpaceHeight, int rackLeft, bool doHighlightRackItem)
		{
			var top = Height - uSpaceHeight * item.UHeight - uSpaceHeight * item.BottomUPosition + uSpaceHeight - BORDER_THICKNESS;
			var rect = new Rectangle(rackLeft + BORDER_THICKNESS * 2, top, Width - rackLeft - BORDER_THICKNESS * 4, item.UHeight * uSpaceHeight + BORDER_THICKNESS);
			graphics.FillRectangle(brush, rect);
			for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
			{
				graphics.DrawRectangle(pen, rect.X + thickness, rect.Y + thickness, rect.Width - thickness - thickness - 1, rect.Height - thickness - thickness - 1);
			}
			if (item.IsBladeEnclosure)
			{
				if (item.Reservation)
				{
					if (doHighlightRackItem)
					{
						graphics.DrawImage(Properties.Resources.BladeEnclosureSelected, rackLeft + BORDER_THICKNESS * 2 + 1, top + 4);
					}
					else
					{
						graphics.DrawImage(Properties.Resources.BladeEnclosureNotSelectedPlannedStage, rackLeft + BORDER_THICKNESS * 2 + 1, top + 4);
					}
				}
				else
				{
					if (doHighlightRackItem)
					{
						graphics.DrawImage(Properties.Resources.BladeEnclosureSelected, rackLeft + BORDER_THICKNESS * 2 + 1, top + 4);
					}
					else
					{
						graphics.DrawImage(Properties.Resources.BladeEnclosureNotSelected, rackLeft + BORDER_THICKNESS * 2 + 1, top + 4);
					}
				}
			}
		}

		/// <summary>
		/// Calculates the U space height.
		/// </summary>
		/// <returns></returns>
		private int CalculateUSpaceHeight()
		{
			if (m_uPositions != 0)
			{
				return (Height - BORDER_THICKNESS) / m_uPositions;
			}
			return Height;
		}

		/// <summary>
		/// Determines which U position lies at the given location.
		/// </summary>
		/// <param name="y"></param>
		/// <returns></returns>
		private int CalculateUPosAtLocation(int y)
		{
			var uSpaceHeight = CalculateUSpaceHeight();
			var lineY = Height - BORDER_THICKNESS / 2;
			var result = ((lineY - y) / uSpaceHeight) + 1;
			if (result <= 0 || result > m_uPositions)
			{
				return -1;
			}
			return result;
		}

		/// <summary>
		/// Raises the item activated event.
		/// </summary>
		private void OnItemActivate()
		{
			if (ItemActivate != null)
			{
				ItemActivate(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Win proc.
		/// </summary>
		/// <param name="hwnd"></param>
		/// <param name="msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <param name="handled"></param>
		/// <returns></returns>
		private int WinProcHook(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			const uint WM_LBUTTONDOWN = 0x0201;
			if (m_activateItems && msg == WM_LBUTTONDOWN)
			{
				var point = PlatformInvoke.LParamToPoint(lParam);
				var uPos = CalculateUPosAtLocation(point.Y);
				foreach (RackControlItem item in m_itemCollection)
				{
					if (uPos >= item.BottomUPosition && uPos < item.BottomUPosition + item.UHeight)
					{
						HighlightItem = item;
						return 0;
					}
				}
				HighlightItem = null;
			}
			return 0;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the redner collection.
		/// </summary>
		public RackControlItemCollection Items
		{
			get
			{
				return m_itemCollection;
			}
		}

		/// <summary>
		/// Gets and sets the highlight item.
		/// </summary>
		public RackControlItem HighlightItem
		{
			get
			{
				return m_highlightItem;
			}
			set
			{
				m_highlightItem = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets and sets the number of U positions.
		/// </summary>
		public int UPositions
		{
			get
			{
				return m_uPositions;
			}
			set
			{
				m_uPositions = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets and sets whether activation events are handled and kept track of.
		/// </summary>
		public bool ActivateItems
		{
			get
			{
				return m_activateItems;
			}
			set
			{
				m_activateItems = value;
			}
		}

		#endregion
	}
}
