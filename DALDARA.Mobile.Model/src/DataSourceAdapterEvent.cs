/*
 * Wraps an adapter-change notification so it can be dispatched later: the constructor captures the
 * signal and the adapter, and DoAccomplish fires that signal with the adapter.
 */
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	internal class DataSourceAdapterEvent : IDispatchable
	{
		Signal<IDataSourceAdapter> m_onDataSourceAdapterChanged;
		IDataSourceAdapter m_dataSourceAdapter;

		public DataSourceAdapterEvent(Signal<IDataSourceAdapter> onDataSourceAdapterChanged, IDataSourceAdapter dataSourceAdapter)
		{
			m_onDataSourceAdapterChanged = onDataSourceAdapterChanged;
			m_dataSourceAdapter = dataSourceAdapter;
		}

		#region IDispatchable Members

		public void DoAccomplish()
		{
			// If no signal was supplied, dispatching this event does nothing.
			if(m_onDataSourceAdapterChanged != null)
				m_onDataSourceAdapterChanged.Fire(m_dataSourceAdapter);
		}

		#endregion
	}
}
