/*
 * Passes manually entered text straight to its callback on the calling thread, with no dispatcher
 * and no filtering. After Dispose the callback is dropped, so Start does nothing.
 */
using System;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.IDReader
{
	public sealed class ManualBarcodeReader
	{
		private Action<string> m_notifyCallback;

		// constructor
		public ManualBarcodeReader(Action<string> notifyCallback)
		{
			m_notifyCallback = notifyCallback;
		}

		// destructor
		~ManualBarcodeReader()
		{
			Dispose(false);
		}

		// public members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// private members
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_notifyCallback = null;
			}
		}

        /// <summary>
        /// Any string, including null, is forwarded unchanged.
        /// </summary>
        public void Start(string data)
		{
			NotificationHandler(data);
		}

		private void NotificationHandler(string readString)
		{
			if (m_notifyCallback != null)
			{
				m_notifyCallback(readString);
			}
		}
	}
}
