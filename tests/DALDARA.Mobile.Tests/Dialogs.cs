using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.StandInServer;
using DALDARA.Mobile.WebService;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// What the tests of the program's forms need: a session on a fresh stand-in server, an answer to each
	/// modal form or message box a form opens, and a stand-in for xdg-open that notes what it is asked to open
	/// </summary>
	internal static class Dialogs
	{
		/// <summary>
		/// The stand-in server's own data file, for tests that start it on a changed copy.
		/// </summary>
		public static string ServerData
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data.xml"); }
		}

		/// <summary>
		/// Starts a fresh stand-in server on a free loopback port.
		/// </summary>
		public static Server Start(out int port, string dataFile = null)
		{
			port = TestSupport.FreePort();
			return Server.Start(port, false, dataFile);
		}

		/// <summary>
		/// Logs on to a fresh stand-in server, runs the body on the GUI thread and logs off.
		/// </summary>
		public static void LoggedOn(Action body, string dataFile = null)
		{
			int port;
			using (Start(out port, dataFile))
			{
				Gui.Invoke(delegate { Assert.True(ModelFacade.LogOn(new LogOnIdentity("127.0.0.1", port.ToString(), "admin", "admin", false), new WebServiceAdapter()).Success); });
				try
				{
					Gui.Invoke(body);
				}
				finally
				{
					Gui.Invoke(ModelFacade.LogOff);
				}
			}
		}

		/// <summary>
		/// Runs the action (on the GUI thread) while a timer answers each modal form it opens with the next
		/// answer, closing it with Cancel where the answer doesn't; returns each one's type name, or its text for a message box.
		/// </summary>
		public static List<string> Answer(Action action, params Action<Form>[] answers)
		{
			List<string> seen = new List<string>();
			HashSet<Form> answered = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
					if (modal != null)
					{
						answered.Add(modal);
						seen.Add(modal.GetType().Name == "MessageBoxForm" ? TestSupport.Field<string>(modal, "msgbox_text") : modal.GetType().Name);
						if (seen.Count <= answers.Length)
						{
							answers[seen.Count - 1](modal);
						}
						if (modal.DialogResult == DialogResult.None)
						{
							modal.DialogResult = DialogResult.Cancel;
						}
					}
				};
				timer.Start();
				action();
			}
			return seen;
		}

		/// <summary>
		/// Runs the action with a stand-in xdg-open first on the PATH; returns the argument it was started with.
		/// </summary>
		public static string Opened(Action action)
		{
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			string script = Path.Combine(folder, "xdg-open");
			File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.log\"\n");
			Process.Start("chmod", "+x " + script).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
			try
			{
				action();
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
			for (int i = 0; i < 100 && !File.Exists(script + ".log"); i++)
			{
				Thread.Sleep(100);
			}
			string opened = File.Exists(script + ".log") ? File.ReadAllText(script + ".log").Trim() : null;
			Directory.Delete(folder, true);
			return opened;
		}
	}
}
