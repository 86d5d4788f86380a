/*
 * The platform calls of the controls, written for the desktop host they run on (Mono or .NET on a
 * desktop) instead of the device's coredll: device capabilities come from the screen, gradients
 * are left to GradientPainter's managed fallback, the edit-control messages of TextBoxEx are
 * answered from the TextBox itself, and window subclassing (SetWindowLong / CallWindowProc) runs
 * through a NativeWindow that sees the control's messages before the control does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	internal enum GWL
	{
		GWL_WNDPROC = -4
	}

	internal static class PlatformInvoke
	{
		internal static class WM
		{
			public const uint LBUTTONDOWN = 0x0201;
		}

		internal struct TRIVERTEX
		{
			public int x;
			public int y;
			public ushort Red;
			public ushort Green;
			public ushort Blue;
			public ushort Alpha;

			public TRIVERTEX(int x, int y, Color color)
			{
				this.x = x;
				this.y = y;
				Red = (ushort)(color.R << 8);
				Green = (ushort)(color.G << 8);
				Blue = (ushort)(color.B << 8);
				Alpha = (ushort)(color.A << 8);
			}
		}

		internal struct GRADIENT_RECT
		{
			public uint UpperLeft;
			public uint LowerRight;

			public GRADIENT_RECT(uint upperLeft, uint lowerRight)
			{
				UpperLeft = upperLeft;
				LowerRight = lowerRight;
			}
		}

		/// <summary>
		/// Screen size for HORZRES (8) and VERTRES (10), the screen dpi for LOGPIXELSX/Y (88, 90)
		/// </summary>
		public static int GetDeviceCaps(IntPtr hdc, int index)
		{
			switch (index)
			{
				case 8:
					return Screen.PrimaryScreen.Bounds.Width;
				case 10:
					return Screen.PrimaryScreen.Bounds.Height;
				case 88:
				case 90:
					using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						return (int)(index == 88 ? graphics.DpiX : graphics.DpiY);
					}
				default:
					return 0;
			}
		}

		/// <summary>
		/// The host has no native gradient fill; false lets the caller paint it itself
		/// </summary>
		public static bool GradientFill(IntPtr hdc, TRIVERTEX[] vertices, uint vertexCount, GRADIENT_RECT[] mesh, uint meshCount, uint mode)
		{
			return false;
		}

		/// <summary>
		/// Answers the edit-control messages that TextBoxEx sends: EM_GETLINECOUNT,
		/// EM_GETFIRSTVISIBLELINE and EM_LINESCROLL (lParam lines)
		/// </summary>
		public static int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam)
		{
			TextBoxBase textBox = Control.FromHandle(hwnd) as TextBoxBase;

			if (textBox == null)
			{
				return 0;
			}

			switch (msg)
			{
				case 0xBA:
					return textBox.GetLineFromCharIndex(textBox.TextLength) + 1;
				case 0xCE:
					return textBox.GetLineFromCharIndex(textBox.GetCharIndexFromPosition(new Point(1, 1)));
				case 0xB6:
					int line = Math.Max(0, textBox.GetLineFromCharIndex(textBox.GetCharIndexFromPosition(new Point(1, 1))) + lParam);
					int visibleLines = Math.Max(1, textBox.ClientSize.Height / textBox.Font.Height);
					// The caret goes to the last line that is to show, so scrolling down brings it to the bottom.
					int caretLine = lParam > 0 ? line + visibleLines - 1 : line;
					int index = textBox.GetFirstCharIndexFromLine(caretLine);
					textBox.SelectionStart = index < 0 ? textBox.TextLength : index;
					textBox.SelectionLength = 0;
					textBox.ScrollToCaret();
					return 1;
				default:
					return 0;
			}
		}

		public static Point LParamToPoint(int lParam)
		{
			return new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
		}

		/// <summary>
		/// Installs a window procedure for the window and returns the one it replaces. The
		/// control's own procedure is given as <see cref="ControlProcedure"/>.
		/// </summary>
		public static IntPtr SetWindowLong(IntPtr hwnd, int index, IntPtr newProcedure)
		{
			Subclass subclass;

			if (!s_subclasses.TryGetValue(hwnd, out subclass))
			{
				subclass = new Subclass(hwnd);
				s_subclasses.Add(hwnd, subclass);
			}

			IntPtr previous = subclass.Procedure;
			subclass.Procedure = newProcedure;
			return previous;
		}

		/// <summary>
		/// Runs the given window procedure for the message that the window is handling
		/// </summary>
		public static int CallWindowProc(IntPtr procedure, IntPtr hwnd, uint msg, uint wParam, int lParam)
		{
			Subclass subclass;

			if (procedure == ControlProcedure && s_subclasses.TryGetValue(hwnd, out subclass))
			{
				return subclass.CallControl();
			}

			return Invoke(procedure, hwnd, msg, wParam, lParam);
		}

		private delegate int WindowProcedure(IntPtr hwnd, uint msg, uint wParam, int lParam);

		private static int Invoke(IntPtr procedure, IntPtr hwnd, uint msg, uint wParam, int lParam)
		{
			Delegate windowProcedure;

			// Looked up once per procedure, since every message of a hooked window comes through here.
			if (!s_procedures.TryGetValue(procedure, out windowProcedure))
			{
				windowProcedure = Marshal.GetDelegateForFunctionPointer(procedure, typeof(WindowProcedure));
				s_procedures.Add(procedure, windowProcedure);
			}

			return (int)windowProcedure.DynamicInvoke(hwnd, msg, wParam, lParam);
		}

		private static readonly Dictionary<IntPtr, Delegate> s_procedures = new Dictionary<IntPtr, Delegate>();

		/// <summary>
		/// Stands for the control's own window procedure
		/// </summary>
		private static readonly IntPtr ControlProcedure = new IntPtr(1);

		private static readonly Dictionary<IntPtr, Subclass> s_subclasses = new Dictionary<IntPtr, Subclass>();

		/// <summary>
		/// Sees each message of the window and hands it to the installed procedure
		/// </summary>
		private class Subclass : NativeWindow
		{
			public IntPtr Procedure = ControlProcedure;

			private Message m_current;

			public Subclass(IntPtr hwnd)
			{
				AssignHandle(hwnd);

				// A destroyed window leaves the table, so a later window with its handle starts clean.
				Control.FromHandle(hwnd).HandleDestroyed += delegate
				{
					s_subclasses.Remove(hwnd);
					ReleaseHandle();
				};
			}

			public int CallControl()
			{
				base.WndProc(ref m_current);
				return (int)m_current.Result;
			}

			protected override void WndProc(ref Message m)
			{
				if (Procedure == ControlProcedure)
				{
					base.WndProc(ref m);
					return;
				}

				Message outer = m_current;
				m_current = m;
				int result = Invoke(Procedure, m.HWnd, (uint)m.Msg, (uint)m.WParam.ToInt64(), (int)m.LParam.ToInt64());
				m = m_current;
				m.Result = new IntPtr(result);
				m_current = outer;
			}
		}
	}
}
