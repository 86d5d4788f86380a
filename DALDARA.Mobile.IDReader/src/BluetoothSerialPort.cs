/*
 * Abstract serial port that a scanner reader can open as a stream. Subclasses supply the names and
 * Connect, and both Dispose paths go through the virtual Dispose(bool).
 */
using System;
using System.IO;
using System.IO.Ports;
using System.IO.Ports;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.IDReader
{
	public abstract class BluetoothSerialPort : IDisposable
	{
		// public membders
		~BluetoothSerialPort()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		public virtual string PortName
		{
			get
			{
				return "";
			}
		}

		public virtual string DisplayName
		{
			get
			{
				return "";
			}
		}

		// protected members
		protected virtual void Dispose(bool disposing)
		{
		}

		// internal members
		internal abstract Stream Connect();
	}
}
