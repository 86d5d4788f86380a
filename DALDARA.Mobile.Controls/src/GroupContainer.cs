/*
 * Draws a group box with a caption on its top edge when the text is non-empty. Each paint fills
 * the shared back buffer with the parent's background color, draws the frame and caption there,
 * then copies the result to the screen. Changes to the enabled state and the text repaint through
 * Invalidate.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Base class for all container controls
	/// </summary>
	public class GroupContainer : ContainerControl
	{
		private static readonly int BORDER_THICKNESS = DpiHelper.Scale(1);
		private static readonly int TEXT_LEFT = DpiHelper.ScaleX(5);
		private static readonly int TEXT_BACKGROUND_SPACE = DpiHelper.ScaleX(1);

		/// <summary>
		/// Constructor
		/// </summary>
		public GroupContainer()
		{
			TabStop = false;
		}

		#region Overridden Methods

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			if (Parent != null)
			{
				BackColor = Parent.BackColor;
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);

			Invalidate();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			Invalidate();
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole area itself, so no separate erase is drawn
		/// first.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics graphics = BackBuffer.GetGraphics();

			// erase background
			graphics.FillRectangle(Painter.GetSolidBrush(Parent != null ? Parent.BackColor : Theme.WhiteColor), 0, 0, Width, Height);

			if (!string.IsNullOrEmpty(Text))
			{
				SizeF textSize = graphics.MeasureString(Text, Font);
				// The frame's top edge runs through the caption's vertical middle. For example, a
				// 13 px high caption gives borderY 6. The caption background filled next hides the
				// frame behind the text.
				int borderY = (int)textSize.Height / 2;

				// draw border
				for (int i = 0; i < BORDER_THICKNESS; i++)
				{
					// Each pass draws a rectangle one pixel further inside, with width and height
					// shrinking by 2. BORDER_THICKNESS passes build a frame that thick.
					graphics.DrawRectangle(Enabled ? Painter.GetPen(Theme.BlackColor) : Painter.GetPen(Theme.DarkestColor), i, borderY + i, Width - i - i - 1, Height - borderY - i - i - 1);
				}

				// draw text background
				graphics.FillRectangle(Painter.GetSolidBrush(Parent != null ? Parent.BackColor : Theme.WhiteColor), TEXT_LEFT - TEXT_BACKGROUND_SPACE, 0, (int)textSize.Width + TEXT_BACKGROUND_SPACE + TEXT_BACKGROUND_SPACE, (int)textSize.Height);

				// draw text
				graphics.DrawString(Text, Font, Enabled ? Painter.GetSolidBrush(Theme.BlackColor) : Painter.GetSolidBrush(Theme.DarkestColor), TEXT_LEFT, 0);
			}
			else
			{
				// draw border
				for (int i = 0; i < BORDER_THICKNESS; i++)
				{
					graphics.DrawRectangle(Enabled ? Painter.GetPen(Theme.BlackColor) : Painter.GetPen(Theme.DarkestColor), i, i, Width - i - i - 1, Height - i - i - 1);
				}
			}

			// commit changes to screen
			BackBuffer.DrawTo(e.Graphics, Width, Height);
		}

		#endregion
	}
}
