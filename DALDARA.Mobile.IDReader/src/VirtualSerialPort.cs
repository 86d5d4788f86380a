/*
 * Wraps one system serial port name as a BluetoothSerialPort and uses that name as both PortName
 * and DisplayName. FindDevices makes one instance per name the system reports, and Connect opens
 * the port on its first call.
 */
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.IO.Ports;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.IDReader
{
	internal class VirtualSerialPort : BluetoothSerialPort
	{
		private string m_portName;
		private SerialPort m_port;
		private Stream m_stream;

		// constructor
		private VirtualSerialPort(string portName)
		{
			m_portName = portName;
		}

		// public membders
		public override string PortName
		{
			get
			{
				return m_portName;
			}
		}

		public override string DisplayName
		{
			get
			{
				return m_portName;
			}
		}

		// protected members
		protected override void Dispose(bool disposing)
		{
			if (m_stream != null)
			{
				m_stream.Dispose();
				m_stream = null;
			}

			if (m_port != null)
			{
				m_port.Dispose();
				m_port = null;
			}
		}

		// internal members
		internal override Stream Connect()
		{
			// The port is opened only once. Later calls return the same stream until Dispose
			// clears both fields, after which Connect opens the port again.
			if (m_port == null)
			{
				m_port = new SerialPort(m_portName);
				m_stream = TerminalStream.Open(m_port);
			}

			return m_stream;
		}

		// internal static members
		public static bool IsSupported
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Devices come back in the order the names are reported, and an empty name list gives an
		/// empty array.
		/// </summary>
		public static VirtualSerialPort[] FindDevices()
		{
			string[] portNames = SerialPort.GetPortNames();
			VirtualSerialPort[] devices = new VirtualSerialPort[portNames.Length];
			for (int i = 0; i < portNames.Length; i++)
			{
				devices[i] = new VirtualSerialPort(portNames[i]);
			}

			return devices;
		}
	}
}
