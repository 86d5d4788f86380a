using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DALDARA.Mobile.Controls;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// What several test classes need: a free loopback port for the stand-in server, a form's
	/// private control by its field name, a scan handed to a form, and a selection list's lines as "header|footer"
	/// </summary>
	internal static class TestSupport
	{
		public static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public static T Field<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		/// <summary>
		/// Hands a barcode to the form as a scan does.
		/// </summary>
		public static void ReadId(object form, string barcode)
		{
			form.GetType().GetMethod("OnReadId", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { barcode });
		}

		public static string[] Lines(SelectionList list)
		{
			return list.Items.Select(i => i.Header + "|" + i.Footer).ToArray();
		}
	}
}
