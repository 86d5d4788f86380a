/*
 * Lists serial ports from a favorites file and opens them on demand. A static BlutopiaFavorites is
 * filled when the type is first used and refilled by every FindDevices. Each file line becomes a
 * Favorite, and COM4, COM5 and COM9 are added when no line names them. Each port wraps one
 * Favorite and opens a SerialPort by that name on its first Connect. When Windows/BTExplorer.exe
 * is absent the list stays empty, so IsSupported is false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.IO.Ports;
using System.Linq;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.IDReader
{
	internal class BluetopiaSerialPort : BluetoothSerialPort
	{
		// private members
		private Favorite m_favorite;
		private SerialPort m_port;
		private Stream m_stream;

		// constructor
		private BluetopiaSerialPort(Favorite favorite)
		{
			m_favorite = favorite;
		}

		// public membders
		public override string PortName
		{
			get
			{
				return m_favorite.PortName;
			}
		}

		public override string DisplayName
		{
			get
			{
				return m_favorite.DisplayName;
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
			if (m_port == null)
			{
				m_port = new SerialPort(m_favorite.PortName);
				m_port.Open();
				m_stream = m_port.BaseStream;
			}

			return m_stream;
		}

		// internal members
		private class Favorite
		{
			public string m_portName;
			public string m_displayName;

			internal Favorite(int port)
			{
				// For port 4, both names become "COM4".
				m_portName = string.Format(CultureInfo.InvariantCulture, "COM{0}", port);
				m_displayName = string.Format(CultureInfo.InvariantCulture, "COM{0}", port);
			}

			public Favorite(string line)
			{
				// The port name is the four characters after the first colon in the third
				// comma-separated field. The label is that field from its second character up to
				// two characters before the colon. For a third field "Scan":COM5: this gives
				// "COM5" and "COM5 [Scan]". A line with fewer than three fields throws, and the
				// caller then skips that line and reads on.
				string[] fields = line.Split(',');
				m_portName = fields[2].Substring(fields[2].IndexOf(":", StringComparison.OrdinalIgnoreCase) + 1, 4);
				m_displayName = string.Format(CultureInfo.InvariantCulture, "{0} [{1}]", m_portName, fields[2].Trim().Substring(1, fields[2].IndexOf(":", StringComparison.OrdinalIgnoreCase) - 2));
			}

			public string PortName
			{
				get
				{
					return m_portName;
				}
			}

			public string DisplayName
			{
				get
				{
					return m_displayName;
				}
			}
		}

		// internal static members
		private class BlutopiaFavorites
		{
			private List<Favorite> m_favorites = new List<Favorite>();

			public BlutopiaFavorites()
			{
				RefreshBlutopiaFavorites();
			}

			public void RefreshBlutopiaFavorites()
			{
				m_favorites.Clear();
				if (File.Exists(@"Windows/BTExplorer.exe"))
				{
					bool hasCom4 = false, hasCom5 = false, hasCom9 = false;

					// check if com4: com5: and com9: is not in intalled com ports,
					// create it onthe fly later if it isn't
					try
					{
						if (File.Exists(@"Windows/BTFavorites.dat"))
						{
							using (StreamReader sr = new StreamReader(@"Windows/BTFavorites.dat"))
							{
								String line;
								while ((line = sr.ReadLine()) != null)
								{
									try
									{
										m_favorites.Add(new Favorite(line));
									}
									catch (Exception ex)
									{
										TraceEx.WriteException(ex);
										continue;
									}
									if (line != null)
									{
										// IndexOf > 0 does not count a match at the very start of
										// a line. The else-if chain lets one line mark at most one
										// of the three ports.
										if (line.IndexOf("COM4:", StringComparison.OrdinalIgnoreCase) > 0)
										{
											hasCom4 = true;
										}
										else if (line.IndexOf("COM5:", StringComparison.OrdinalIgnoreCase) > 0)
										{
											hasCom5 = true;
										}
										else if (line.IndexOf("COM9:", StringComparison.OrdinalIgnoreCase) > 0)
										{
											hasCom9 = true;
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						TraceEx.WriteException(ex);
					}

					// The three defaults are appended after the file's entries. They are added
					// even when the favorites file is missing or reading it failed partway.
					if (!hasCom4)
					{
						m_favorites.Add(new Favorite(4));
					}

					if (!hasCom5)
					{
						m_favorites.Add(new Favorite(5));
					}

					if (!hasCom9)
					{
						m_favorites.Add(new Favorite(9));
					}
				}
			}

			public Favorite[] Favorites
			{
				get
				{
					// Each access returns a new array copied from the current list.
					return m_favorites.ToArray();
				}
			}
		}

		/// <summary>
		/// It is built during type initialization, so the file is first read when this type is
		/// first used.
		/// </summary>
		private static BlutopiaFavorites s_blutopiaFavorites = new BlutopiaFavorites();

		public static bool IsSupported
		{
			get
			{
				// Reads the cached list without refreshing it.
				return s_blutopiaFavorites.Favorites.Length > 0;
			}
		}

		public static BluetopiaSerialPort[] FindDevices()
		{
			s_blutopiaFavorites.RefreshBlutopiaFavorites();
			BluetopiaSerialPort[] devices = new BluetopiaSerialPort[s_blutopiaFavorites.Favorites.Length];
			for (int i = 0; i < s_blutopiaFavorites.Favorites.Length; i++)
			{
				devices[i] = new BluetopiaSerialPort(s_blutopiaFavorites.Favorites[i]);
			}

			return devices;
		}
	}
}
