using System;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Clicked event arguments
	/// </summary>
	public class NotificationExSpinnerClickEventArgs : EventArgs
	{
		private bool m_forward;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="forward">Spinner direction, could be forward or backward</param>
		public NotificationExSpinnerClickEventArgs(bool forward)
		{
			m_forward = forward;
		}

		/// <summary>
		/// Gets whether is forward or backward
		/// </summary>
		public bool Forward
		{
			get { return m_forward; }
		}
	}
}
