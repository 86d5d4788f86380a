/*
 * Represents a device keyed by a string identifier, with name, location, model, host name, IP
 * address and serial number. Every text getter returns "" in place of null. GetDeviceUri asks
 * DataSource to build a URI from the stored IP address. Updated refreshes all fields from another
 * instance with the same identifier and then fires OnUpdated, which is created only when first
 * read.
 */
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class Device : Identifiable<string>
	{
		private string m_name;
		private string m_location;
		private string m_modelName;
		private string m_hostName;
		private string m_ipAddress;
		private string m_serialNumber;

		private Signal<Device> m_onUpdated;

	    public Device(string identifier, string name, string location, string modelName, string hostName, string ipAddress, string serialNumber) : base(identifier)
		{
			m_name = name;
			m_location = location;
			m_modelName = modelName;
			m_hostName = hostName;
			m_ipAddress = ipAddress;
			m_serialNumber = serialNumber;
		}

		
		public string Name
		{
			get { return m_name == null ? "" : m_name; }
		}

		public string Location
		{
			get { return m_location == null ? "" : m_location; }
		}

		public string ModelName
		{
			get { return m_modelName == null ? "" : m_modelName; }
		}

		public string HostName
		{
			get { return m_hostName == null ? "" : m_hostName; }
		}

		public string IPAddress
		{
			get { return m_ipAddress == null ? "" : m_ipAddress; }
		}

		public string SerialNumber
		{
			get { return m_serialNumber == null ? "" : m_serialNumber; }
		}

		public Signal<Device> OnUpdated
		{
			get
			{
				if (m_onUpdated == null)
				{
					m_onUpdated = new Signal<Device>();
				}

				return m_onUpdated;
			}
		}
		
		/// <summary>
		/// Passes the raw field, which may be null, rather than the IPAddress getter. A null or
		/// empty answer from DataSource comes back as "".
		/// </summary>
		public string GetDeviceUri()
		{
			string uri = DataSource.GetDeviceUri(m_ipAddress);
			return string.IsNullOrEmpty(uri) ? "" : uri;
		}

		/// <summary>
		/// Nothing changes unless the identifiers match. Values are copied through the getters, so
		/// a null host name on the source is stored here as "".
		/// </summary>
		internal void Updated(Device device)
		{
			if (this.Identifier == device.Identifier)
			{
				m_name = device.Name;
				m_location = device.Location;
				m_modelName = device.ModelName;
				m_hostName = device.HostName;
				m_ipAddress = device.IPAddress;
				m_serialNumber = device.SerialNumber;

				if (m_onUpdated != null)
				{
					m_onUpdated.Fire(this);
				}
			}
		}
	}
}
