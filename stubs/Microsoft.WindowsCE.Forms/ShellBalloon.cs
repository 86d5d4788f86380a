/*
 * Stand-in for the device shell's notification balloons (part of the device stand-in, see
 * stubs/device/device.c). The native SHNotificationAdd/Update/Remove of the stand-in call back
 * here; the balloon is a small topmost window with the caption, the text and the two soft keys.
 * A soft key press posts WM_COMMAND with the key's command to the sink window, as the shell does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	internal class ShellBalloon : Form
	{
		private delegate void ShellCallback(int op, int id, IntPtr sink, int duration, IntPtr title, IntPtr html,
			IntPtr leftTitle, uint leftCmd, uint leftFlags, IntPtr rightTitle, uint rightCmd, uint rightFlags);

		[DllImport("libdevice.so")]
		private static extern void device_set_shell(ShellCallback callback);

		private const int WM_COMMAND = 0x0111;
		private const uint SOFTKEY_DISMISS = 0, SOFTKEY_HIDE = 1, SOFTKEY_DISABLED = 8;

		private static ShellCallback s_callback;
		private static Control s_gui;
		private static readonly Dictionary<int, ShellBalloon> s_balloons = new Dictionary<int, ShellBalloon>();

		/// <summary>
		/// Registers the shell with the device once, with a control of the GUI thread
		/// </summary>
		internal static void Register(Control gui)
		{
			if (s_callback != null)
			{
				return;
			}
			s_gui = gui;
			s_callback = OnShell;
			try
			{
				device_set_shell(s_callback);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("device stand-in not loaded: " + e.Message);
			}
		}

		private static void OnShell(int op, int id, IntPtr sink, int duration, IntPtr title, IntPtr html,
			IntPtr leftTitle, uint leftCmd, uint leftFlags, IntPtr rightTitle, uint rightCmd, uint rightFlags)
		{
			// The strings live only during the call, so they are copied before the GUI thread shows them.
			string caption = Marshal.PtrToStringAuto(title), text = Marshal.PtrToStringAuto(html);
			string left = Marshal.PtrToStringAuto(leftTitle), right = Marshal.PtrToStringAuto(rightTitle);
			s_gui.BeginInvoke(new MethodInvoker(delegate
			{
				ShellBalloon balloon;
				s_balloons.TryGetValue(id, out balloon);
				if (op == 2)
				{
					if (balloon != null)
					{
						s_balloons.Remove(id);
						balloon.Dispose();
					}
					return;
				}
				if (balloon == null)
				{
					balloon = new ShellBalloon();
					s_balloons[id] = balloon;
				}
				balloon.Fill(sink, duration, caption, text, left, leftCmd, leftFlags, right, rightCmd, rightFlags);
			}));
		}

		private readonly Label m_caption = new Label();
		private readonly Label m_text = new Label();
		private readonly Button m_left = new Button();
		private readonly Button m_right = new Button();
		private readonly Timer m_timer = new Timer();
		private IntPtr m_sink;

		private ShellBalloon()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new Size(240, 160);
			Location = new Point(0, 40);
			m_caption.SetBounds(4, 4, 228, 18);
			m_caption.Font = new Font(Font, FontStyle.Bold);
			m_text.SetBounds(4, 24, 228, 76);
			m_left.SetBounds(4, 104, 110, 24);
			m_right.SetBounds(120, 104, 110, 24);
			Controls.AddRange(new Control[] { m_caption, m_text, m_left, m_right });
			m_left.Click += delegate { Press(m_left); };
			m_right.Click += delegate { Press(m_right); };
			m_timer.Tick += delegate { m_timer.Stop(); Hide(); };
		}

		private void Fill(IntPtr sink, int duration, string caption, string html, string left, uint leftCmd, uint leftFlags,
			string right, uint rightCmd, uint rightFlags)
		{
			m_sink = sink;
			Text = caption;
			m_caption.Text = caption;
			// The shell shows HTML; here its text is shown without the tags.
			m_text.Text = Regex.Replace((html ?? string.Empty).Replace("<br>", "\n"), "<[^>]*>", string.Empty);
			SetKey(m_left, left, leftCmd, leftFlags);
			SetKey(m_right, right, rightCmd, rightFlags);
			Show();
			m_timer.Stop();
			if (duration > 0)
			{
				m_timer.Interval = duration * 1000;
				m_timer.Start();
			}
		}

		private static void SetKey(Button key, string title, uint command, uint flags)
		{
			key.Text = title;
			key.Tag = new uint[] { command, flags };
			key.Enabled = (flags & SOFTKEY_DISABLED) == 0;
		}

		private void Press(Button key)
		{
			uint[] command = (uint[])key.Tag;
			Message m = Message.Create(m_sink, WM_COMMAND, (IntPtr)command[0], IntPtr.Zero);
			MessageWindow.PostMessage(ref m);
			if (command[1] == SOFTKEY_DISMISS || command[1] == SOFTKEY_HIDE)
			{
				Hide();
			}
		}
	}
}
