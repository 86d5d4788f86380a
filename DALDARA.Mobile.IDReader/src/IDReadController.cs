/*
 * Central point for identity reads. Each reader is created on first access to its property and
 * given NotifyListener as its callback, so every read from any source fires the single OnReadId
 * signal. StopAllReaders disposes and forgets the internal and Bluetooth readers, so the next
 * property access builds fresh ones. The manual reader is not touched by StopAllReaders.
 * GetBluetoothSerialPorts chooses which kind of port to list.
 */
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.IDReader
{
	// Use for firing an event to atomic control
	public static class IDReadController
	{
		// private members
		private static Signal<string> s_onReadId = new Signal<string>();
		private static SymbolInternalReader s_symbolInternalReader;
		private static CyneniaBluetoothReader s_cyneniaBluetoothReader;
		private static ManualBarcodeReader s_manualBarCodeReader;

		// Signal
		public static Signal<string> OnReadId
		{
			get
			{
				return s_onReadId;
			}
		}

		// SymbolInternalReader
		public static SymbolInternalReader SymbolInternalReader
		{
			get
			{
				if (s_symbolInternalReader == null)
				{
					s_symbolInternalReader = new SymbolInternalReader(NotifyListener);
				}
				return s_symbolInternalReader;
			}
		}

		// CyneniaBluetoothReader
		public static CyneniaBluetoothReader CyneniaBluetoothReader
		{
			get
			{
				if (s_cyneniaBluetoothReader == null)
				{
					s_cyneniaBluetoothReader = new CyneniaBluetoothReader(NotifyListener);
				}
				return s_cyneniaBluetoothReader;
			}
		}

		// ManualBarcodeReader
		public static ManualBarcodeReader ManualBarcodeReader
		{
			get
			{
				if (s_manualBarCodeReader == null)
				{
                    s_manualBarCodeReader = new ManualBarcodeReader(NotifyListener);
				}
				return s_manualBarCodeReader;
			}
		}
		
		// Common bluetooth serial port
		public static BluetoothSerialPort[] GetBluetoothSerialPorts()
		{
			// Bluetopia ports are used whenever their cached favorites list is non-empty. That
			// list was last filled at type start-up or by FindDevices. Otherwise all system serial
			// ports are listed.
			if (BluetopiaSerialPort.IsSupported)
			{
				return BluetopiaSerialPort.FindDevices();
			}
			else if (VirtualSerialPort.IsSupported)
			{
				return VirtualSerialPort.FindDevices();
			}
			else
			{
				return new BluetoothSerialPort[0];
			}
		}

		public static void StopAllReaders()
		{
			if (s_symbolInternalReader != null)
			{
				s_symbolInternalReader.Dispose();
				s_symbolInternalReader = null;
			}

			if (s_cyneniaBluetoothReader != null)
			{
				s_cyneniaBluetoothReader.Dispose();
				s_cyneniaBluetoothReader = null;
			}
		}

		/// <summary>
		/// This is the shared callback of all three readers, and it fires OnReadId on whichever
		/// thread the reader calls it from.
		/// </summary>
		private static void NotifyListener(string idData)
		{
			s_onReadId.Fire(idData);
		}
	}
}
