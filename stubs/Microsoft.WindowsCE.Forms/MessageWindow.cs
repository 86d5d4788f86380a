/*
 * Stand-in for the Windows CE device library Microsoft.WindowsCE.Forms (MessageWindow, Message),
 * which exists only on the device. A MessageWindow is a hidden control created on the calling
 * thread (the GUI thread); PostMessage queues the message to that thread and runs WndProc there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public struct Message
	{
		public IntPtr HWnd { get; set; }
		public int Msg { get; set; }
		public IntPtr WParam { get; set; }
		public IntPtr LParam { get; set; }
		public IntPtr Result { get; set; }

		public static Message Create(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Message m = new Message();
			m.HWnd = hWnd;
			m.Msg = msg;
			m.WParam = wParam;
			m.LParam = lParam;
			return m;
		}
	}

	public class MessageWindow
	{
		public MessageWindow()
		{
			m_control = new Control();
			m_control.CreateControl();
			lock (s_windows)
			{
				s_windows[m_control.Handle] = this;
			}
			ShellBalloon.Register(m_control);
		}

		public IntPtr Hwnd
		{
			get { return m_control.Handle; }
		}

		protected virtual void WndProc(ref Message m)
		{
		}

		/// <summary>
		/// Queues the message to the window's thread and returns at once
		/// </summary>
		public static void PostMessage(ref Message m)
		{
			MessageWindow window;
			lock (s_windows)
			{
				if (!s_windows.TryGetValue(m.HWnd, out window))
				{
					return;
				}
			}
			Message copy = m;
			window.m_control.BeginInvoke(new MethodInvoker(delegate { window.WndProc(ref copy); }));
		}

		private static readonly Dictionary<IntPtr, MessageWindow> s_windows = new Dictionary<IntPtr, MessageWindow>();

		private readonly Control m_control;
	}
}
