/*
 * Defers a status notification: the constructor stores a signal and a status, and DoAccomplish
 * fires that signal with the stored status.
 */
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	internal class DataSourceEvent : IDispatchable
	{
		Signal<DataSourceStatus> m_onDataSourceError;
		DataSourceStatus m_dataSourceError;

		public DataSourceEvent(Signal<DataSourceStatus> onDataSourceError, DataSourceStatus dataSourceError)
		{
			m_onDataSourceError = onDataSourceError;
			m_dataSourceError = dataSourceError;
		}

		#region IDispatchable Members

		public void DoAccomplish()
		{
			// The signal must be non-null by the time this runs, because it is not checked here.
			m_onDataSourceError.Fire(m_dataSourceError);
		}

		#endregion
	}
}
