/*
 * Drives the device's built-in scanner through the Symbol EMDK Reader. Start enables the scanner
 * and posts one asynchronous read, and each successful ReadNotify posts the next, so scanning
 * continues until Stop. Results go through MainDispatcher as ReadNotification objects that call
 * the callback later. m_lock keeps Stop and the notification handler from using m_reader and
 * m_readerData at the same time.
 */
using System;
using System.IO;

using DALDARA.Mobile.Foundation;

using Symbol;
using Symbol.Barcode;

namespace DALDARA.Mobile.IDReader
{
	public sealed class SymbolInternalReader : IDisposable
	{
		// private members
		private object m_lock;
		private Action<string> m_notifyCallback;
		private Reader m_reader;
		private ReaderData m_readerData;

		// constructor
		public SymbolInternalReader(Action<string> notifyCallback)
		{
			m_lock = new object();
			m_notifyCallback = notifyCallback;
		}

		// destructor
		~SymbolInternalReader()
		{
			Dispose(false);
		}

		// public members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public bool Start()
		{
			if (m_reader == null)
			{
				try
				{
					m_reader = new Reader();					
					m_readerData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
					m_reader.ReadNotify += NotificationSender;

					// In simulation no read is posted, yet Start still returns true.
					if (!m_reader.Info.IsSimulating)
					{
						m_reader.Actions.Enable();

						string filename = @"\windows\Voicbeep.wav";
						if (File.Exists(filename))
						{
							// Without the file, the reader's own feedback settings are left
							// unchanged.
							m_reader.Parameters.Feedback.Success.BeepTime = 0;
							m_reader.Parameters.Feedback.Success.WaveFile = filename;
						}

						m_reader.Actions.Read(m_readerData);
					}
					return true;
				}
				catch (Exception ex)
				{
					TraceEx.WriteException(ex);
					// Stop tears down whatever was created before the failure, and false is
					// returned.
					Stop();
				}
			}

			return false;
		}

		public void Stop()
		{
			lock (m_lock)
			{
				if (m_reader != null)
				{
					m_reader.ReadNotify -= NotificationSender;
					m_reader.Actions.Flush();
					m_reader.Actions.Disable();
					m_reader.Dispose();
					m_reader = null;
				}

				if (m_readerData != null)
				{
					m_readerData.Dispose();
					m_readerData = null;
				}
			}
		}

		// private members
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				m_notifyCallback = null;
			}
		}

		private void NotificationHandler(string readString)
		{
			if (m_notifyCallback != null)
			{
				m_notifyCallback(readString);
			}
		}

		private void NotificationSender(object sender, EventArgs e)
		{
			lock (m_lock)
			{
				// The null check skips notifications that arrive after Stop has released the
				// reader.
				if (m_reader != null)
				{
					m_readerData = m_reader.GetNextReaderData();
					// A result other than SUCCESS dispatches nothing and posts no new read, so
					// scanning pauses until Stop and Start are called again.
					if (m_readerData.Result == Results.SUCCESS)
					{
						// Explicitly dispatch the notification
						MainDispatcher.Dispatch(new ReadNotification(NotificationHandler, m_readerData.Text));

						// The next read is posted only when not simulating and the returned data
						// is not pending. It reuses the same ReaderData object.
						if (!m_reader.Info.IsSimulating && !m_readerData.IsPending)
						{
							m_reader.Actions.Read(m_readerData);
						}
					}
				}
			}
		}

		private class ReadNotification : IDispatchable
		{
			private Action<string> m_callback;
			private string m_readString;

			public ReadNotification(Action<string> callback, string readString)
			{
				m_callback = callback;
				m_readString = readString;
			}

			public void DoAccomplish()
			{
				if (m_callback != null)
					m_callback(m_readString);
			}
		}
	}
}
