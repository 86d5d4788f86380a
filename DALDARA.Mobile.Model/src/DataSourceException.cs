/*
 * An exception that carries a DataSourceStatus along with the usual message and inner exception.
 * Constructors without a status argument default it to UnknownError, and the read-only
 * DataSourceStatus property exposes the value.
 */
using System;

namespace DALDARA.Mobile.Model
{
	/// <summary>
	/// Summary description for DataSourceException.
	/// </summary>
	public class DataSourceException : Exception
	{
		/// <summary>
		/// Only a constructor assigns this, and there is no setter, so the value stays fixed for
		/// the life of the exception.
		/// </summary>
		private DataSourceStatus m_dataSourceStatus;

		public DataSourceException() : base()
		{
			m_dataSourceStatus = DataSourceStatus.UnknownError;
		}

		public DataSourceException(string message) : base(message)
		{
			m_dataSourceStatus = DataSourceStatus.UnknownError;
		}

		public DataSourceException(string message, Exception innerException) : base(message, innerException)
		{
			m_dataSourceStatus = DataSourceStatus.UnknownError;
		}

		/// <summary>
		/// Only this overload and the next one let a caller record a specific status.
		/// </summary>
		public DataSourceException(string message, DataSourceStatus dataSourceStatus) : base(message)
		{
			m_dataSourceStatus = dataSourceStatus;
		}

		public DataSourceException(string message, Exception innerException, DataSourceStatus dataSourceStatus) : base(message, innerException)
		{
			m_dataSourceStatus = dataSourceStatus;
		}


		public DataSourceStatus DataSourceStatus
		{
			get
			{
				return m_dataSourceStatus;
			}
		}
	}
}
