/*
 * Drives LogOnForm and MainForm on the GUI thread against servers started by Dialogs.Start, each
 * on its own port. LogOn fills the log-on form's private controls through TestSupport.Field and
 * clicks its OK menu item. MainForm opens the log-on form modally, so Dialogs.Answer runs the
 * action that opens it and answers the dialog with LogOn. One test serves altered server data with
 * the change module removed and checks which main buttons are shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.IDReader;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The program's log-on form and main window against the stand-in server.
	/// </summary>
	[Collection("DataSource")]
	public class MainApplicationTests
	{
		/// <summary>
		/// Fills in the log-on form and presses its OK soft key.
		/// </summary>
		internal static void LogOn(LogOnForm form, int port, string password)
		{
			// SSL is turned off, so the form connects in plain text to the local port.
			TestSupport.Field<CheckButton>(form, "c_chkSsl").Checked = false;
			TestSupport.Field<TextBox>(form, "c_txtServer").Text = "127.0.0.1";
			TestSupport.Field<TextBox>(form, "c_txtPort").Text = port.ToString();
			TestSupport.Field<TextBox>(form, "c_txtUsername").Text = "admin";
			TestSupport.Field<TextBox>(form, "c_txtPassword").Text = password;
			// PerformClick runs the OK handler synchronously, so DialogResult can be checked right
			// after this returns.
			TestSupport.Field<MenuItem>(form, "c_mnuOk").PerformClick();
		}

		[Fact]
		public void LogOnFormLogsOnAndRefusesAWrongPassword()
		{
			int port;
			List<DataSourceStatus> errors = new List<DataSourceStatus>();
			using (Dialogs.Start(out port))
			using (DataSource.OnDataError.Connect(errors.Add))
			{
				Gui.Invoke(delegate
				{
					using (LogOnForm form = new LogOnForm())
					{
						LogOn(form, port, "wrong");
						// A refused password leaves DialogResult at None, so the same form stays
						// usable for the retry.
						Assert.Equal(DialogResult.None, form.DialogResult);
						LogOn(form, port, "admin");
						Assert.Equal(DialogResult.OK, form.DialogResult);
					}
					Assert.Equal(UserRole.ReadWrite, ModelFacade.LogOnResult.UserRole);
					ModelFacade.LogOff();
				});
				// An empty call queued behind everything already posted to the GUI thread, so
				// errors reported there have reached the list.
				Gui.Invoke(delegate { });
				// Exactly one data error is expected, from the wrong password. Its status must
				// have a matching "StrDataError" resource string.
				DataSourceStatus status = Assert.Single(errors);
				Assert.NotNull(Resources.ResourceManager.GetString("StrDataError" + status));
			}
		}

		[Fact]
		public void MainFormHidesWorkOrdersAndAuditWithoutTheChangeModule()
		{
			string data = Path.GetTempFileName();
			// A copy of the server data without the change module's line, served on the first port
			// only.
			File.WriteAllText(data, File.ReadAllText(Dialogs.ServerData)
				.Replace("<module name=\"change\" version=\"1.0\" />", ""));
			int port, full;
			// The second server uses the unaltered data, for the second log-on.
			using (Dialogs.Start(out port, data))
			using (Dialogs.Start(out full))
			{
				Gui.Invoke(delegate
				{
					using (MainForm form = new MainForm())
					{
						// MainForm opens the log-on form as a modal dialog when it loads.
						Dialogs.Answer(form.Show, logOn => LogOn((LogOnForm)logOn, port, "admin"));
						Assert.False(ModelFacade.LogOnResult.ChangeFeatureEnabled);
						Assert.False(TestSupport.Field<Control>(form, "c_btnWorkOrders").Visible);
						Assert.False(TestSupport.Field<Control>(form, "c_btnAudit").Visible);
						Assert.False(TestSupport.Field<Control>(form, "c_btnSynchronize").Visible);
						Assert.True(TestSupport.Field<Control>(form, "c_btnAssetManagment").Visible);
						Assert.True(TestSupport.Field<Control>(form, "c_btnAdd").Visible);
						Assert.True(TestSupport.Field<Control>(form, "c_btnAlarms").Visible);
						// Logged on again to a server with the module, Synchronize leaves Audit's place.
						Dialogs.Answer(TestSupport.Field<MenuItem>(form, "c_mnuLogOff").PerformClick, logOn => LogOn((LogOnForm)logOn, full, "admin"));
						Assert.True(TestSupport.Field<Control>(form, "c_btnAudit").Visible);
						// With the module present, Synchronize must sit somewhere other than
						// Audit's place.
						Assert.NotEqual(TestSupport.Field<Control>(form, "c_btnAudit").Location, TestSupport.Field<Control>(form, "c_btnSynchronize").Location);
						form.Close();
					}
				});
			}
			// The altered data file is deleted only after both servers have been disposed.
			File.Delete(data);
		}

		[Fact]
		public void AScanOnTheActivatedMainWindowOpensTheMatchingEquipment()
		{
			int port;
			using (Dialogs.Start(out port))
			{
				Gui.Invoke(delegate
				{
					string opened = null;
					using (MainForm form = new MainForm())
					{
						bool activated = false;
						// The flag follows the window's activation, so the scan below is fired
						// only while the main window is active.
						form.Activated += delegate { activated = true; };
						form.Deactivate += delegate { activated = false; };
						Dialogs.Answer(delegate
						{
							form.Show();
							// the window manager activates the window once the log-on form has closed
							for (DateTime end = DateTime.Now.AddSeconds(10); !activated && DateTime.Now < end; Thread.Sleep(10))
							{
								Application.DoEvents();
							}
							IDReadController.OnReadId.Fire("CRAC1");
						}, logOn => LogOn((LogOnForm)logOn, port, "admin"), details => opened = details.Text);
						form.Close();
					}
					Assert.Equal("Details: CRAC 1", opened);
				});
			}
		}
	}
}
