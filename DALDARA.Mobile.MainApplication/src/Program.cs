using System;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.IDReader;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// The program's entry point.
	/// </summary>
	static class Program
	{
		private static Connection<DataSourceStatus> s_dataErrorConnection;

		[STAThread]
		static void Main()
		{
			MainDispatcher.Start();
			Trace.Listeners.Add(new FileWriterTraceListener());
			Trace.AutoFlush = true;
			ServicePointManager.CertificatePolicy = CertificatePolicy.Instance;
			s_dataErrorConnection = DataSource.OnDataError.Connect(HandleDataError);

			IDReadController.SymbolInternalReader.Start();
			Application.Run(new MainForm());
			IDReadController.StopAllReaders();
			// the log is closed before exit, so that a finalizer's trace opens it again instead of writing to a finalized file
			Trace.Close();
		}

		/// <summary>
		/// Tells the user what failed in the data source.
		/// </summary>
		private static void HandleDataError(DataSourceStatus status)
		{
			MessageBox.Show(Resources.ResourceManager.GetString("StrDataError" + status), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}
	}
}
