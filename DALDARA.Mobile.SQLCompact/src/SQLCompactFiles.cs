using System;
using System.IO;

namespace DALDARA.Mobile.SQLCompact
{
	/// <summary>
	/// The files of local mode, beside the program
	/// </summary>
	public static class SQLCompactFiles
	{
		/// <summary>
		/// The local database, built by WebServiceSynchronizer
		/// </summary>
		public static string DatabaseFile
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalDatabase.sdf"); }
		}

		/// <summary>
		/// The log of changes made in local mode, one XML element a line
		/// </summary>
		public static string ChangeLogFile
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalChanges.xml"); }
		}

		/// <summary>
		/// The connection string of a local database and its password, quoted so that any character may stand in it
		/// </summary>
		internal static string ConnectionString(string databaseFile, string password)
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "DataSource=\"{0}\";password=\"{1}\"",
				databaseFile, (password ?? string.Empty).Replace("\"", "\"\""));
		}
	}
}
