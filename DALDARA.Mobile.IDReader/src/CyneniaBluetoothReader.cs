/*
 * Runs the handheld scanner over a BluetoothSerialPort. Start opens the port's stream, wraps it in
 * the CYNENIA Reader and subscribes to Received. The text of each accepted packet is wrapped in a
 * ReadNotification and handed to MainDispatcher, whose DoAccomplish later calls
 * NotificationHandler and the callback. This reader owns the port it is given: Stop, which Dispose
 * also runs, unsubscribes and then disposes both the Reader and the port.
 */
using System;

using DALDARA.Mobile.Foundation;
using System.IO.Ports;

using CYNENIA.Handscanner;
using CYNENIA.IO;

namespace DALDARA.Mobile.IDReader
{
	public sealed class CyneniaBluetoothReader : IDisposable
	{
		// private members
		private Action<string> m_notifyCallback;
		private BluetoothSerialPort m_bluetoothSerialPort;
		private Reader m_reader;
		private DateTime m_lastReadTime;
		
		// constructor
		public CyneniaBluetoothReader(Action<string> notifyCallback)
		{
			m_notifyCallback = notifyCallback;
			m_lastReadTime = DateTime.MinValue;
		}

		// destructor
		~CyneniaBluetoothReader()
		{
			Dispose(false);
		}

		// public members
		public bool Connected
		{
			get
			{
				return m_reader != null;
			}
		}

		public string PortName
		{
			get
			{
				if (m_bluetoothSerialPort == null)
					return "";

				return m_bluetoothSerialPort.PortName;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public bool Start(BluetoothSerialPort bluetoothSerialPort)
		{
			// A second Start while a reader exists returns false, even when a different port is
			// passed.
			if (m_reader == null)
			{
				try
				{
					m_bluetoothSerialPort = bluetoothSerialPort;
					m_reader = new Reader(m_bluetoothSerialPort.Connect());
					m_reader.Received += NotificationSender;
					return true;
				}
				catch (Exception ex)
				{
					TraceEx.WriteException(ex);
					// Stop clears whatever was set before the failure, so the port passed in is
					// disposed as well.
					Stop();
				}
			}

			return false;
		}

		public void Stop()
		{
			if (m_reader != null)
			{
				m_reader.Received -= NotificationSender;
				m_reader.Dispose();
				m_reader = null;
			}

			if (m_bluetoothSerialPort != null)
			{
				m_bluetoothSerialPort.Dispose();
				m_bluetoothSerialPort = null;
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

		private void NotificationSender(object sender, ReceivedEventArgs e)
		{
			DateTime now = DateTime.Now;
			// A read less than one second after the last accepted read is dropped and does not
			// move the timestamp. MinValue lets the first read through. For example, if a read at
			// 10.0 s is accepted, one at 10.5 s is dropped and one at 11.2 s is accepted.
			if (now - m_lastReadTime > TimeSpan.FromSeconds(1))
			{
				m_lastReadTime = now;

				// Workaround for barcode reader.
				// Every five seconds, the barcode reader sends two "duplicated" read event.
				// Ignore the second event.

				string readString = "";
				// A packet of any other type is still dispatched, with readString left at its
				// initial value.
				if (e.DataPacket is StringPacket)
				{
					StringPacket packet = (StringPacket)e.DataPacket;
					readString = packet.StringData;
				}
				else if (e.DataPacket is PDF417DataPacket)
				{
					PDF417DataPacket packet = (PDF417DataPacket)e.DataPacket;
					readString = packet.PDF417String;
				}
				// Explicitly dispatch the notification
				MainDispatcher.Dispatch(new ReadNotification(NotificationHandler, readString));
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
