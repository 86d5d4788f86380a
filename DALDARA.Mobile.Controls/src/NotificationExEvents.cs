using System;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Balloon changed event arguments
	/// </summary>
	public class BalloonChangedEventArgs : EventArgs
	{
		private bool m_visible;

		public BalloonChangedEventArgs(bool visible)
		{
			m_visible = visible;
		}

		/// <summary>
		/// Gets whether the balloon is now shown
		/// </summary>
		public bool Visible
		{
			get { return m_visible; }
		}
	}

	public delegate void BalloonChangedEventHandler(object sender, BalloonChangedEventArgs e);

	/// <summary>
	/// Response submitted event arguments: the link the user selected in the balloon
	/// </summary>
	public class ResponseSubmittedEventArgs : EventArgs
	{
		private string m_response;

		public ResponseSubmittedEventArgs(string response)
		{
			m_response = response;
		}

		public string Response
		{
			get { return m_response; }
		}
	}

	public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);
}
