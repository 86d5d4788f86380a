using System;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// A vertical scrollbar control for a PDA device.
	/// </summary>
	public class VerticalScrollBar : Control
	{
		#region Constants

		private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);

		#endregion

		#region Members

		/// <summary>
		/// InnerRange.
		/// </summary>
		private int m_innerRange = 0;

		/// <summary>
		/// OuterRange.
		/// </summary>
		private int m_outerRange = 0;

		/// <summary>
		/// Value.
		/// </summary>
		private int m_value = 0;

		/// <summary>
		/// Last value.
		/// </summary>
		private int m_lastValue = 0;

		/// <summary>
		/// Up pressed.
		/// </summary>
		private bool m_upPressed = false;

		/// <summary>
		/// Down pressed.
		/// </summary>
		private bool m_downPressed = false;

		/// <summary>
		/// Scroll indicator pressed.
		/// </summary>
		private bool m_scrollIndicatorPressed = false;

		/// <summary>
		/// Scroll section above indicator pressed.
		/// </summary>
		private bool m_scrollSectionUpPressed = false;

		/// <summary>
		/// Scroll section below indicator pressed.
		/// </summary>
		private bool m_scrollSectionDownPressed = false;

		/// <summary>
		/// Ignore stuff on paint that draws the buttons.
		/// </summary>
		private bool m_ignoreButtonDraw = false;

		/// <summary>
		/// The offset of the scroll indicator top from the mouse when the
		/// scroll indicator was pressed initially.
		/// </summary>
		private int m_scrollIndicatorTopOffset = 0;

		/// <summary>
		/// Mouse y.
		/// </summary>
		private int m_mouseY = 0;

		/// <summary>
		/// Mouse hold timer.
		/// </summary>
		private Timer m_mouseHoldTimer = null;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the value is changed.
		/// </summary>
		public event EventHandler<ValueChangedEventArgs> ValueChanged;

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Default ctor.
		/// </summary>
		public VerticalScrollBar()
		{
			TabStop = false;
			m_mouseHoldTimer = new Timer();
			m_mouseHoldTimer.Tick += MouseHoldTimerTick;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Refreshes only the scroll section.
		/// </summary>
		private void RefreshScrollSection()
		{
			m_ignoreButtonDraw = true;
			Refresh();
			m_ignoreButtonDraw = false;
		}

		#endregion

		#region Overriden Methods

		/// <summary>
		/// Overriden. Disposes of the timer.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (m_mouseHoldTimer != null)
				{
					m_mouseHoldTimer.Tick -= MouseHoldTimerTick;
					m_mouseHoldTimer.Dispose();
				}
				m_mouseHoldTimer = null;
			}
		}

		/// <summary>
		/// Overriden. Redraw using the theme color instead of the control background color.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		/// <summary>
		/// Overriden. Handle button press actions.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (UpPressed(e.X, e.Y))
			{
				// Handle up button.
				m_upPressed = true;
				m_value = Math.Max(Math.Min(m_value - 1, m_outerRange - m_innerRange), 0);
				OnValueChanged(m_value);
				Refresh();
				m_mouseHoldTimer.Interval = 250;
				m_mouseHoldTimer.Enabled = true;
			}
			else if (DownPressed(e.X, e.Y))
			{
				//Handle down button.
				m_downPressed = true;
				m_value = Math.Max(Math.Min(m_value + 1, m_outerRange - m_innerRange), 0);
				OnValueChanged(m_value);
				Refresh();
				m_mouseHoldTimer.Interval = 250;
				m_mouseHoldTimer.Enabled = true;
			}
			else if (ScrollIndicatorPressed(e.X, e.Y))
			{
				// Handle scroll indicator.
				var scrollIndicatorRect = CalculateScrollIndicator(CalculateScrollSection());
				m_scrollIndicatorTopOffset = e.Y - scrollIndicatorRect.Top;
				m_mouseY = e.Y;
				m_scrollIndicatorPressed = true;
				RefreshScrollSection();
			}
			else if (ScrollSectionEnabled() && ScrollSectionPressed(e.X, e.Y))
			{
				// Handle scroll bar.
				var scrollIndicatorRect = CalculateScrollIndicator(CalculateScrollSection());
				if (e.Y < scrollIndicatorRect.Top)
				{
					m_value = Math.Max(Math.Min(m_value - m_innerRange, m_outerRange - m_innerRange), 0);
					OnValueChanged(m_value);
					m_mouseY = e.Y;
					m_scrollSectionUpPressed = true;
					RefreshScrollSection();
					m_mouseHoldTimer.Interval = 250;
					m_mouseHoldTimer.Enabled = true;
				}
				else if (e.Y > scrollIndicatorRect.Bottom)
				{
					m_value = Math.Max(Math.Min(m_value + m_innerRange, m_outerRange - m_innerRange), 0);
					OnValueChanged(m_value);
					m_mouseY = e.Y;
					m_scrollSectionDownPressed = true;
					RefreshScrollSection();
					m_mouseHoldTimer.Interval = 250;
					m_mouseHoldTimer.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Overriden. Stop any button presses.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_mouseHoldTimer.Enabled = false;
			if (m_upPressed)
			{
				m_upPressed = false;
				Refresh();
			}
			if (m_downPressed)
			{
				m_downPressed = false;
				Refresh();
			}
			if (m_scrollIndicatorPressed)
			{
				m_scrollIndicatorPressed = false;
				m_value = CalculateValueFromScrollIndicator();
				OnValueChanged(m_value);
				RefreshScrollSection();
			}
			if (m_scrollSectionUpPressed || m_scrollSectionDownPressed)
			{
				m_scrollSectionUpPressed = m_scrollSectionDownPressed = false;
				RefreshScrollSection();
			}
		}

		/// <summary>
		/// Overriden. Slide the scroll indicator.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_scrollIndicatorPressed)
			{
				m_mouseY = e.Y;
				m_value = CalculateValueFromScrollIndicator();
				OnValueChanged(m_value);
				RefreshScrollSection();
			}
			else if (m_scrollSectionUpPressed || m_scrollSectionDownPressed)
			{
				m_mouseY = e.Y;
			}
		}

		/// <summary>
		/// Overriden. Refresh.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Refresh();
		}

		/// <summary>
		/// Overriden. Trap.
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
			base.OnPaint(e);
			
			var graphics = BackBuffer.GetGraphics();
			if (m_ignoreButtonDraw)
			{
				// Only draw the scroll bar and indicator.
				DrawScrollSection(graphics);
				var sectionRect = CalculateScrollSection();
				BackBuffer.DrawTo(e.Graphics, 0, sectionRect.Top, sectionRect);
			}
			else
			{
				// Redraw everything.
				DrawButtons(graphics);
				DrawScrollSection(graphics);
				BackBuffer.DrawTo(e.Graphics, Width, Height);
			}
		}

		/// <summary>
		/// Draws the buttons.
		/// </summary>
		/// <param name="graphics"></param>
		private void DrawButtons(System.Drawing.Graphics graphics)
		{
			// Draw the up button.
			var upButtonRect = CalculateUpButton();
			GradientPainter.DrawHorizontalGradient(
				graphics, new System.Drawing.Rectangle(upButtonRect.Left, upButtonRect.Top, upButtonRect.Width, upButtonRect.Height), Theme.LightGradientColor.Start,
				m_upPressed ? Theme.DarkGradientColor.Start : Theme.LightGradientColor.End);
			for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
			{
				graphics.DrawRectangle(Painter.GetPen(Theme.BorderColor),
					upButtonRect.Left + thickness, upButtonRect.Top + thickness,
					upButtonRect.Width - thickness - thickness - 1, upButtonRect.Height - thickness - thickness - 1);
			}
			var x = m_upPressed ? upButtonRect.Width / 2 + 1 : upButtonRect.Width / 2;
			var y = upButtonRect.Top + upButtonRect.Height / 2;
			var m = upButtonRect.Width / 8;
			graphics.FillPolygon(Painter.GetSolidBrush((Enabled && m_outerRange > m_innerRange) ? Theme.BlackColor : Theme.DarkestColor),
				new[] { new System.Drawing.Point(x, y - m), new System.Drawing.Point(x - m * 2, y + m), new System.Drawing.Point(x + m * 2, y + m) });
			graphics.DrawPolygon(
				Painter.GetPen((Enabled && m_outerRange > m_innerRange) ? Theme.BlackColor : Theme.DarkestColor),
				new[] { new System.Drawing.Point(x, y - m), new System.Drawing.Point(x - m * 2, y + m), new System.Drawing.Point(x + m * 2, y + m) });

			// Draw the down button.
			var downButtonRect = CalculateDownButton();
			GradientPainter.DrawHorizontalGradient(
				graphics, new System.Drawing.Rectangle(downButtonRect.Left, downButtonRect.Top, downButtonRect.Width, downButtonRect.Height), Theme.LightGradientColor.Start,
				m_downPressed ? Theme.DarkGradientColor.Start : Theme.LightGradientColor.End);
			for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
			{
				graphics.DrawRectangle(Painter.GetPen(Theme.BorderColor),
					downButtonRect.Left + thickness, downButtonRect.Top + thickness,
					downButtonRect.Width - thickness - thickness - 1, downButtonRect.Height - thickness - thickness - 1);
			}
			x = m_downPressed ? downButtonRect.Width / 2 + 1 : downButtonRect.Width / 2;
			y = downButtonRect.Top + downButtonRect.Height / 2;
			m = downButtonRect.Width / 8;
			graphics.FillPolygon(Painter.GetSolidBrush((Enabled && m_outerRange > m_innerRange) ? Theme.BlackColor : Theme.DarkestColor),
				new[] { new System.Drawing.Point(x, y + m), new System.Drawing.Point(x + m * 2, y - m), new System.Drawing.Point(x - m * 2, y - m) });
			graphics.DrawPolygon(
				Painter.GetPen((Enabled && m_outerRange > m_innerRange) ? Theme.BlackColor : Theme.DarkestColor),
				new[] { new System.Drawing.Point(x, y + m), new System.Drawing.Point(x + m * 2, y - m), new System.Drawing.Point(x - m * 2, y - m) });
		}

		/// <summary>
		/// Draws the scroll section.
		/// </summary>
		/// <param name="graphics"></param>
		private void DrawScrollSection(System.Drawing.Graphics graphics)
		{
			var scrollSectionRect = CalculateScrollSection();
			graphics.FillRectangle(Painter.GetSolidBrush(Theme.WhiteColor), scrollSectionRect);
			var blackPen = Painter.GetPen(Theme.BorderColor);

			// Draw an indicator and fill with the dark color if enabled.
			if (ScrollSectionEnabled())
			{
				var scrollIndicatorRect = CalculateScrollIndicator(scrollSectionRect);
				graphics.FillRectangle(Painter.GetSolidBrush((m_scrollIndicatorPressed) ? Theme.DarkColor : Theme.LightColor), scrollIndicatorRect);
				for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
				{
					graphics.DrawLine(blackPen, scrollIndicatorRect.Left, scrollIndicatorRect.Top - thickness - 1, scrollIndicatorRect.Right, scrollIndicatorRect.Top - thickness - 1);
					graphics.DrawLine(blackPen, scrollIndicatorRect.Left, scrollIndicatorRect.Bottom + thickness, scrollIndicatorRect.Right, scrollIndicatorRect.Bottom + thickness);
				}
			}

			// Draw vertical borders.
			for (var thickness = 0; thickness < BORDER_THICKNESS; thickness++)
			{
				graphics.DrawLine(blackPen, scrollSectionRect.Left + thickness, scrollSectionRect.Top, scrollSectionRect.Left + thickness, scrollSectionRect.Bottom);
				graphics.DrawLine(blackPen, scrollSectionRect.Right - thickness - 1, scrollSectionRect.Top, scrollSectionRect.Right - thickness - 1, scrollSectionRect.Bottom);
			}
		}

		/// <summary>
		/// Determines whether the scroll section is enabled.
		/// </summary>
		/// <returns></returns>
		private bool ScrollSectionEnabled()
		{
			return m_outerRange > m_innerRange && Height > Width * 3;
		}

		/// <summary>
		/// Determines whether the up button was pressed.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool UpPressed(int x, int y)
		{
			if (m_outerRange > m_innerRange)
			{
				var rect = CalculateUpButton();
				return x >= rect.Left && x < rect.Right && y >= rect.Top && y < rect.Bottom;
			}
			return false;
		}

		/// <summary>
		/// Determines whether the down button was pressed.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool DownPressed(int x, int y)
		{
			if (m_outerRange > m_innerRange)
			{
				var rect = CalculateDownButton();
				return x >= rect.Left && x < rect.Right && y >= rect.Top && y < rect.Bottom;
			}
			return false;
		}

		/// <summary>
		/// Determines whether the scroll indicator was pressed.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool ScrollIndicatorPressed(int x, int y)
		{
			if (ScrollSectionEnabled())
			{
				var rect = CalculateScrollIndicator(CalculateScrollSection());
				return x >= rect.Left && x < rect.Right && y >= rect.Top && y < rect.Bottom;
			}
			return false;
		}

		/// <summary>
		/// Determines whether the scroll section (between the buttons) was pressed.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		private bool ScrollSectionPressed(int x, int y)
		{
			var rect = CalculateScrollSection();
			return x >= rect.Left && x < rect.Right && y >= rect.Top && y < rect.Bottom;
		}

		/// <summary>
		/// Calculates the value for the scroll indicator.
		/// </summary>
		/// <returns></returns>
		private int CalculateValueFromScrollIndicator()
		{
			var scrollSectionRect = CalculateScrollSection();
			var scrollIndicatorRect = CalculateScrollIndicator(scrollSectionRect);
			var scrollProportion = (float)(scrollIndicatorRect.Top - scrollSectionRect.Top) / (float)(scrollSectionRect.Height - scrollIndicatorRect.Height);
			return (int)Math.Round((m_outerRange - m_innerRange) * scrollProportion);
		}

		/// <summary>
		/// Calculates the rectangle for the scroll indicator given the scroll section rectangle.
		/// </summary>
		/// <param name="sectionRectangle"></param>
		/// <returns></returns>
		private System.Drawing.Rectangle CalculateScrollIndicator(System.Drawing.Rectangle sectionRectangle)
		{
			if (ScrollSectionEnabled())
			{
				var scrollIndicatorHeight = Math.Max((int)(sectionRectangle.Height * ((float)m_innerRange / (float)m_outerRange)), Width - 2);
				if (m_scrollIndicatorPressed)
				{
					var top = Math.Min(Math.Max(m_mouseY - m_scrollIndicatorTopOffset, sectionRectangle.Top), sectionRectangle.Bottom - scrollIndicatorHeight);
					return new System.Drawing.Rectangle(1, top, Width - 2, scrollIndicatorHeight);
				}
				else
				{
					var scrollProportion = (float)m_value / (float)(m_outerRange - m_innerRange);
					var top = sectionRectangle.Top + (int)Math.Round((sectionRectangle.Height - scrollIndicatorHeight) * scrollProportion);
					return new System.Drawing.Rectangle(1, top, Width - 2, scrollIndicatorHeight);
				}
			}
			
			return new System.Drawing.Rectangle();
		}

		/// <summary>
		/// Calculations the rectangle for the scroll section.
		/// </summary>
		/// <returns></returns>
		private System.Drawing.Rectangle CalculateScrollSection()
		{
			return new System.Drawing.Rectangle(0, Width, Width, Height - Width - Width);
		}

		/// <summary>
		/// Calculates the up button rectangle.
		/// </summary>
		/// <returns></returns>
		private System.Drawing.Rectangle CalculateUpButton()
		{
			return new System.Drawing.Rectangle(0, 0, Width, Width);
		}

		/// <summary>
		/// Calculates the down button rectangle.
		/// </summary>
		/// <returns></returns>
		private System.Drawing.Rectangle CalculateDownButton()
		{
			return new System.Drawing.Rectangle(0, Height - Width, Width, Width);
		}

		/// <summary>
		/// Raises the value changed event.
		/// </summary>
		/// <param name="value"></param>
		private void OnValueChanged(int value)
		{
			if (ValueChanged != null && m_lastValue != m_value)
			{
				ValueChanged(this, new ValueChangedEventArgs(m_lastValue, value));
			}
			m_lastValue = m_value;
		}

		/// <summary>
		/// Handles the tick event of the mouse hold timer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MouseHoldTimerTick(object sender, EventArgs e)
		{
			m_mouseHoldTimer.Enabled = false;
			if (m_upPressed)
			{
				m_value = Math.Max(Math.Min(m_value - 1, m_outerRange - m_innerRange), 0);
				OnValueChanged(m_value);
				RefreshScrollSection();
			}
			else if (m_downPressed)
			{
				m_value = Math.Max(Math.Min(m_value + 1, m_outerRange - m_innerRange), 0);
				OnValueChanged(m_value);
				RefreshScrollSection();
			}
			else if (m_scrollSectionUpPressed)
			{
				var scrollIndicatorRect = CalculateScrollIndicator(CalculateScrollSection());
				if (m_mouseY < scrollIndicatorRect.Top)
				{
					m_value = Math.Max(Math.Min(m_value - m_innerRange, m_outerRange - m_innerRange), 0);
					OnValueChanged(m_value);
					RefreshScrollSection();
				}
			}
			else if (m_scrollSectionDownPressed)
			{
				var scrollIndicatorRect = CalculateScrollIndicator(CalculateScrollSection());
				if (m_mouseY > scrollIndicatorRect.Bottom)
				{
					m_value = Math.Max(Math.Min(m_value + m_innerRange, m_outerRange - m_innerRange), 0);
					OnValueChanged(m_value);
					RefreshScrollSection();
				}
			}
			m_mouseHoldTimer.Interval = 50;
			m_mouseHoldTimer.Enabled = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets and sets the InnerRange.
		/// </summary>
		public int InnerRange
		{
			get
			{
				return m_innerRange;
			}
			internal set
			{
				m_innerRange = Math.Max(value, 0);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets and sets the OuterRange.
		/// </summary>
		public int OuterRange
		{
			get
			{
				return m_outerRange;
			}
			internal set
			{
				m_outerRange = Math.Max(value, 0);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets and sets the value.
		/// </summary>
		public int Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_lastValue = m_value = Math.Max(Math.Min(value, m_outerRange - m_innerRange), 0);
				Invalidate();
			}
		}

		#endregion
	}
}
