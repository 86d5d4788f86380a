/*
 * The sink window of every NotificationEx balloon. The shell reports a soft key press as
 * WM_COMMAND with (dwID << 8) + key index, and balloon changes as WM_NOTIFY with an NMSHN record
 * whose idFrom is the dwID; each is handed to the instance registered under that id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace DALDARA.Mobile.Controls
{
	internal class NotificationExMessageWindow : MessageWindow
	{
		private const int WM_COMMAND = 0x0111;
		private const int WM_NOTIFY = 0x004E;
		private const int SHNN_LINKSEL = -1000;
		private const int SHNN_DISMISS = -1001;
		private const int SHNN_SHOW = -1002;
		private const int SHNN_NAVPREV = -1003;
		private const int SHNN_NAVNEXT = -1004;

		private Dictionary<int, NotificationEx> m_notifications;

		public NotificationExMessageWindow(Dictionary<int, NotificationEx> notifications)
		{
			m_notifications = notifications;
		}

		protected override void WndProc(ref Message m)
		{
			NotificationEx notification;

			if (m.Msg == WM_COMMAND)
			{
				int command = m.WParam.ToInt32();

				if (m_notifications.TryGetValue(command >> 8, out notification))
				{
					if ((command & 0xFF) == 0)
					{
						notification.OnLeftSoftKeyClick(EventArgs.Empty);
					}
					else
					{
						notification.OnRightSoftKeyClick(EventArgs.Empty);
					}
				}
			}
			else if (m.Msg == WM_NOTIFY && m.LParam != IntPtr.Zero)
			{
				NMSHN nmshn = (NMSHN)Marshal.PtrToStructure(m.LParam, typeof(NMSHN));

				if (m_notifications.TryGetValue((int)nmshn.idFrom, out notification))
				{
					switch (nmshn.code)
					{
						case SHNN_SHOW:
						case SHNN_DISMISS:
							notification.Dismissed = nmshn.code == SHNN_DISMISS;
							notification.OnBalloonChanged(new BalloonChangedEventArgs(nmshn.code == SHNN_SHOW));
							break;
						case SHNN_LINKSEL:
							notification.OnResponseSubmitted(new ResponseSubmittedEventArgs(Marshal.PtrToStringAuto(nmshn.pszLink)));
							break;
						case SHNN_NAVPREV:
						case SHNN_NAVNEXT:
							notification.OnSpinnerClick(new NotificationExSpinnerClickEventArgs(nmshn.code == SHNN_NAVNEXT));
							break;
					}
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// The shell's notification record: NMHDR, lParam, dwReturn and the link (or point)
		/// </summary>
		private struct NMSHN
		{
			public IntPtr hwndFrom;
			public UIntPtr idFrom;
			public int code;
			public IntPtr lParam;
			public int dwReturn;
			public IntPtr pszLink;
		}
	}
}
