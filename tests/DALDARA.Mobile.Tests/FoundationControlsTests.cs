/*
 * Exercises the foundation pieces one fact at a time: the settings store, MainDispatcher, the
 * file-backed certificate policy, radio switching, SelectionList hit-testing, and the notification
 * balloon. Work on controls goes through Gui.Invoke, which runs it on the one GUI thread where
 * MainDispatcher was started. The certificate test reloads the policy from the same file to show
 * that what is saved survives a new instance. The balloon test builds and activates the
 * notification in one GUI call, then looks for its form among the open forms in a second call.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	public class FoundationControlsTests
	{
		/// <summary>
		/// Runs the action on a GUI thread with MainDispatcher started there, as the program does
		/// </summary>
		internal static void OnGuiThread(Action action)
		{
			// An exception thrown by the action is caught on the GUI thread and rethrown here,
			// wrapped, by Gui.Invoke.
			Gui.Invoke(action);
		}

		[Fact]
		public void SettingsAreSavedBesideTheProgramAndReadBack()
		{
			TextStorage storage = TextStorageService.LoadStorage();
			storage.GetSection("BluetoothScanner").SetValue("PortName", "/dev/pts/7");
			storage.Save();

			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(TextStorage).Assembly.Location), "ApplicationConfig.xml")));
			// A fresh load reads the file again, so the value must have come from disk rather than
			// from the saved instance.
			Assert.Equal("/dev/pts/7", TextStorageService.LoadStorage().GetSection("BluetoothScanner").GetValue("PortName", null));
		}

		/// <summary>
		/// Records which thread ran it and signals Done, so a waiting test thread can compare that
		/// thread with the GUI thread.
		/// </summary>
		private class Work : IDispatchable
		{
			public int ThreadId;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);

			public void DoAccomplish()
			{
				ThreadId = Thread.CurrentThread.ManagedThreadId;
				Done.Set();
			}
		}

		[Fact]
		public void DispatchedWorkRunsOnTheGuiThread()
		{
			// The empty call forces Gui's static start-up, so MainDispatcher is running before any
			// pool thread dispatches to it.
			Gui.Invoke(delegate { });
			Work work = new Work();
			// The dispatch comes from a thread-pool thread, so a matching thread id shows that the
			// work was moved to the GUI thread.
			ThreadPool.QueueUserWorkItem(delegate { MainDispatcher.Dispatch(work); });

			Assert.True(work.Done.WaitOne(5000));
			Assert.Equal(Gui.ThreadId, work.ThreadId);
		}

		/// <summary>
		/// Gives the test a policy instance backed by a file the test chooses.
		/// </summary>
		private class Policy : ACertificatePolicy
		{
			public Policy(string file) : base(file)
			{
			}
		}

		[Fact]
		public void PermanentCertificateIsKeptAcrossStartsAndRemoved()
		{
			string file = Path.GetTempFileName();
			// Only the unique name is kept, so the policy starts without an existing file.
			File.Delete(file);
			X509Certificate certificate = new X509Certificate(Path.Combine(Path.GetDirectoryName(typeof(Gui).Assembly.Location), "localhost.cer"));

			Policy policy = new Policy(file);
			// Before anything is added, the certificate is refused.
			Assert.False(policy.CheckValidationResult(null, certificate, null, 0));
			CertificateDetail detail = new CertificateDetail(certificate);
			detail.IsPermanent = true;
			policy.AddCertificate(detail);
			// The same certificate is added a second time, not permanent. After reloading from the
			// file, the policy holds exactly one entry.
			policy.AddCertificate(new CertificateDetail(certificate));

			Policy restarted = new Policy(file);
			Assert.Equal(1, restarted.Certificates.Count);
			Assert.True(restarted.CheckValidationResult(null, certificate, null, 0));
			Assert.Equal("localhost", restarted.Certificates[0].IssuedToName);

			restarted.DeleteCertificate(restarted.Certificates[0]);
			// A third instance, read from the same file, shows that the deletion was saved.
			Assert.Empty(new Policy(file).Certificates);
		}

		[Fact]
		public void RadiosAreSwitchedOnTheDevice()
		{
			// This needs a device with a Bluetooth radio where the test runs.
			Assert.True(RadioDeviceController.RadioExists(RadioDeviceType.Bluetooth));
			RadioDeviceController.SetRadioState(RadioDeviceType.Wifi, RadioDeviceState.RadioOff);
			Assert.False(RadioDeviceController.IsRadioOn(RadioDeviceType.Wifi));
			Assert.True(RadioDeviceController.IsRadioOn(RadioDeviceType.Bluetooth));
			// Wi-Fi is switched back on, leaving the device as the test found it.
			RadioDeviceController.SetRadioState(RadioDeviceType.Wifi, RadioDeviceState.RadioOn);
			Assert.True(RadioDeviceController.IsRadioOn(RadioDeviceType.Wifi));
		}

		[Fact]
		public void TappingASelectionListItemSelectsIt()
		{
			// -2 shows that the delegate never reached the read, since it differs from the
			// expected index 1.
			int selected = -2;
			OnGuiThread(delegate
			{
				using (Form form = new Form())
				{
					SelectionList list = new SelectionList();
					list.SetBounds(0, 0, 200, 200);
					form.Controls.Add(list);
					list.Items.Add(new SelectionListItem("Rack 1", "Room A"));
					list.Items.Add(new SelectionListItem("Rack 2", "Room A"));
					form.Show();
					// Processes pending messages so the list has its handle and layout before the
					// mouse messages arrive.
					Application.DoEvents();
					int y = 45;
					// These are the Win32 left-button down and up messages. lParam packs y in the
					// high 16 bits and x in the low ones, so 45 << 16 | 20 = 2949140. The point
					// (20,45) is expected to fall on the second item.
					Gui.Send(list, 0x0201, 1, (y << 16) | 20);
					Gui.Send(list, 0x0202, 0, (y << 16) | 20);
					selected = list.SelectedIndex;
				}
			});
			Assert.Equal(1, selected);
		}

		[Fact]
		public void BalloonSoftKeyPressReachesTheNotification()
		{
			bool viewed = false;
			string shown = null;
			NotificationEx notification = null;
			OnGuiThread(delegate
			{
				notification = new NotificationEx();
				notification.Caption = "Alarm";
				notification.Text = "Rack 1 <b>overheated</b>";
				notification.LeftSoftKey = new NotificationExSoftKey(SoftKeyType.Dismiss, "Close");
				notification.RightSoftKey = new NotificationExSoftKey(SoftKeyType.Dismiss, "View");
				notification.RightSoftKeyClick += delegate { viewed = true; };
				notification.Activate();
			});
			// A separate GUI call runs after Activate has returned, so the balloon form is already
			// among the open forms.
			OnGuiThread(delegate
			{
				Application.DoEvents();
				foreach (Form form in Application.OpenForms)
				{
					// The balloon is found by its caption, which becomes the form's Text.
					if (form.Text == "Alarm")
					{
						Button view = null;
						foreach (Control control in form.Controls)
						{
							if (control.Text == "View")
							{
								view = (Button)control;
							}
							else if (control.Text.Contains("overheated"))
							{
								shown = control.Text;
							}
						}
						// PerformClick on the right soft key's button should raise
						// RightSoftKeyClick, which sets viewed.
						view.PerformClick();
					}
				}
				Application.DoEvents();
				notification.Dispose();
			});
			// The shown text must have the <b> markup removed.
			Assert.Equal("Rack 1 overheated", shown);
			Assert.True(viewed);
		}
	}
}
