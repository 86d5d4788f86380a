// Stand-in for SQL Server Compact's SqlCeException: the engine's error with its native error number.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// An error of the database engine
	/// </summary>
	public class SqlCeException : DbException
	{
		private int m_nativeError;

		public SqlCeException(string message, int nativeError, Exception innerException)
			: base(message, innerException)
		{
			m_nativeError = nativeError;
		}

		/// <summary>
		/// The engine's error number (25028: the password does not match)
		/// </summary>
		public int NativeError
		{
			get { return m_nativeError; }
		}
	}
}
