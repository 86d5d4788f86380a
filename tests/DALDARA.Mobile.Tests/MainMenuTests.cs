/*
 * Drives the main menu's About, Help, Log off and Close items through their forms. Private
 * controls are read by field name with TestSupport.Field, and dialogs are answered through
 * Dialogs.Answer. The About test hands Dialogs.LoggedOn a copy of the server data with the
 * capacity module element removed. The Help test writes a French help zip next to the application
 * assembly and switches the culture inside Gui.Invoke. The log-off test runs a server on a free
 * port. The Help test restores the culture and removes its files in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.StandInServer;
using Ionic.Zip;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The main menu's About, Help, Log off and Close against the stand-in server.
	/// </summary>
	[Collection("DataSource")]
	public class MainMenuTests
	{
		[Fact]
		public void AboutShowsTheVersionsAndAMissingModuleAsNotLicensed()
		{
			string data = Path.GetTempFileName();
			// Removing the capacity module element is what the capacity label checks below depend
			// on. The searched text must match the data file exactly, or Replace changes nothing.
			File.WriteAllText(data, File.ReadAllText(Dialogs.ServerData)
				.Replace("<module name=\"capacity\" version=\"1.0\" />", ""));
			Dialogs.LoggedOn(delegate
			{
				using (AboutForm form = new AboutForm(ModelFacade.LogOnResult, ModelFacade.LogOnIdentity))
				{
					Assert.Equal(string.Format(Resources.StrClientVersionFormat, "1.0.0.0"), TestSupport.Field<Label>(form, "c_lblClientVersion").Text);
					Assert.Equal(string.Format(Resources.StrCoreModuleFormat, "1.0.0.0"), TestSupport.Field<Label>(form, "c_lblCoreModule").Text);
					Assert.Equal(string.Format(Resources.StrChangeModuleFormat, "1.0"), TestSupport.Field<Label>(form, "c_lblChangeModule").Text);
					// With the module missing, the label shows its format filled with the
					// no-licence text, and it is disabled.
					Label capacity = TestSupport.Field<Label>(form, "c_lblCapacityModule");
					Assert.Equal(string.Format(Resources.StrCapacityModuleFormat, Resources.StrLicensNone), capacity.Text);
					Assert.False(capacity.Enabled);
					// Server and user labels are joined with a space so that one comparison covers
					// both.
					Assert.Equal("127.0.0.1 admin", TestSupport.Field<Label>(form, "c_lbServerName").Text + " " + TestSupport.Field<Label>(form, "c_lbUserName").Text);
				}
			}, data);
			File.Delete(data);
		}

		[Fact]
		public void HelpOpensTheTopicPageUnpackedFromItsZipAndSaysSoWhenThereIsNone()
		{
			// Under the culture fr-FR the help is looked for in Help/fr, then in Help/fr.zip.
			string help = Path.Combine(Path.GetDirectoryName(typeof(LogOnForm).Assembly.Location), "Help");
			// The page path expected after unpacking, which is the same relative path as the zip
			// entry written below.
			string page = Path.Combine(help, "fr", "tasks", "t_loggingontomobilechangemanager.html");
			// Kept outside the delegate so that the finally block can restore the culture. If the
			// delegate never ran, it stays null and the current culture is left as it is.
			CultureInfo culture = null;
			try
			{
				using (ZipFile zip = new ZipFile())
				{
					// The entry's content does not matter; only its path under fr is looked for.
					zip.AddEntry("fr/tasks/t_loggingontomobilechangemanager.html", "<html></html>");
					zip.Save(help + "/fr.zip");
				}
				Gui.Invoke(delegate
				{
					culture = Thread.CurrentThread.CurrentCulture;
					// The culture is changed inside the same delegate that builds the form, so the
					// form sees fr-FR.
					Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
					using (LogOnForm form = new LogOnForm())
					{
						MenuItem menuHelp = TestSupport.Field<MenuItem>(form, "c_mnuHelp");
						// The first click must open the unpacked page without raising any dialog:
						// Dialogs.Answer collects nothing, and Dialogs.Opened returns the page's
						// path.
						Assert.Empty(Dialogs.Answer(() => Assert.Equal(page, Dialogs.Opened(menuHelp.PerformClick))));
						// Deleting both the zip and the unpacked page leaves no French help, so
						// the second click must raise only the help error message.
						File.Delete(help + "/fr.zip");
						File.Delete(page);
						Assert.Equal(new[] { Resources.StrHelpError }, Dialogs.Answer(menuHelp.PerformClick));
					}
				});
			}
			finally
			{
				Gui.Invoke(delegate { Thread.CurrentThread.CurrentCulture = culture ?? Thread.CurrentThread.CurrentCulture; });
				// Repeated here so the files go even when an assertion above failed;
				// Directory.Delete with true removes the unpacked tree.
				File.Delete(help + "/fr.zip");
				if (Directory.Exists(Path.Combine(help, "fr")))
				{
					Directory.Delete(Path.Combine(help, "fr"), true);
				}
			}
		}

		[Fact]
		public void LogOffReturnsToTheFilledInLogOnFormAndCloseEnds()
		{
			int port = TestSupport.FreePort();
			// Filled in by the second answer handler before it logs on again, and checked once the
			// server is disposed.
			string shown = null;
			using (Server.Start(port))
			{
				Gui.Invoke(delegate
				{
					// Two log-on forms are expected. The one shown by main.Show is filled by this
					// handler, and the one shown after Log off is read first, then filled the same
					// way.
					Action<Form> logOn = form => MainApplicationTests.LogOn((LogOnForm)form, port, "admin");
					using (MainForm main = new MainForm())
					{
						Assert.Equal(new[] { "LogOnForm", "LogOnForm" }, Dialogs.Answer(delegate
						{
							main.Show();
							TestSupport.Field<MenuItem>(main, "c_mnuLogOff").PerformClick();
						}, logOn, form =>
						{
							// Read before logOn: after log off the adapter is null, while the form
							// still holds the previous server, port and user.
							shown = (ModelFacade.DataSourceAdapter == null) + " " + TestSupport.Field<TextBox>(form, "c_txtServer").Text + ":"
								+ TestSupport.Field<TextBox>(form, "c_txtPort").Text + " " + TestSupport.Field<TextBox>(form, "c_txtUsername").Text;
							logOn(form);
						}));
						// The second log on leaves an adapter in place for Close to clear.
						Assert.NotNull(ModelFacade.DataSourceAdapter);
						// Close must dispose the main form and drop the adapter.
						TestSupport.Field<MenuItem>(main, "c_mnuClose").PerformClick();
						Assert.True(main.IsDisposed);
						Assert.Null(ModelFacade.DataSourceAdapter);
					}
				});
			}
			Assert.Equal("True 127.0.0.1:" + port + " admin", shown);
		}
	}
}
