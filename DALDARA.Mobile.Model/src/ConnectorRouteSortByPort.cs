/*
 * Orders connector routes by start port type first and then by ascending port number, so within
 * one type ports 3 and 7 compare as 3 - 7 = -4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class ConnectorRouteSortByPort : IComparer<ConnectorRoute>
	{
		public int Compare(ConnectorRoute x, ConnectorRoute y)
		{
			int result = String.Compare(x.StartPortType, y.StartPortType);
			if (result != 0)
			{
				return result;
			}

			return x.StartPort - y.StartPort;
		}
	}
}
