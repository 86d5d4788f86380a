/*
 * Holds one connector route as read-only data: the owning item's Guid, the start port number and
 * type, and the route text, all fixed at construction. Unlike the model's other string getters,
 * StartPortType and Route return null as stored rather than an empty string.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class ConnectorRoute
	{
		private Guid m_parentIdentifier;
		private int m_startPort;
		private string m_startPortType;
		private string m_route;

		public ConnectorRoute(Guid parentIdentifier, int startPort, string startPortType, string route)
		{
			m_parentIdentifier = parentIdentifier;
			m_startPort = startPort;
			m_startPortType = startPortType;
			m_route = route;
		}

		public Guid ParentIdentifier
		{
			get { return m_parentIdentifier; }
		}

		public int StartPort
		{
			get { return m_startPort; }
		}

		public string StartPortType
		{
			get { return m_startPortType; }
		}

		public string Route
		{
			get	{ return m_route; }
		}
	}
}
