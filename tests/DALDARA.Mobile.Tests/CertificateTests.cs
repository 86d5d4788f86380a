using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.StandInServer;
using Xunit;

#pragma warning disable 618 // the program installs the obsolete ServicePointManager.CertificatePolicy

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// Logging on over SSL to a server whose certificate the program does not know yet.
	/// </summary>
	[Collection("DataSource")]
	public class CertificateTests
	{
		[Fact]
		public void UnknownCertificateIsAskedForOnceAndKeptPermanently()
		{
			int port = TestSupport.FreePort();
			ICertificatePolicy previous = ServicePointManager.CertificatePolicy;
			ServicePointManager.CertificatePolicy = CertificatePolicy.Instance;
			int asked = 0;
			// The accept form opens as a modal dialog while the certificate is checked; its OK soft key is pressed from here.
			Thread user = new Thread(delegate ()
			{
				for (int i = 0; i < 300 && asked == 0; i++)
				{
					Thread.Sleep(100);
					SslCertificateAcceptForm open = Application.OpenForms.OfType<SslCertificateAcceptForm>().FirstOrDefault();
					if (open != null)
					{
						asked++;
						open.Invoke(new MethodInvoker(delegate { TestSupport.Field<MenuItem>(open, "c_mnuOk").PerformClick(); }));
					}
				}
			});
			try
			{
				using (Server.Start(port, true))
				{
					user.Start();
					Gui.Invoke(delegate
					{
						using (LogOnForm form = new LogOnForm())
						{
							TestSupport.Field<CheckButton>(form, "c_chkSsl").Checked = true;
							TestSupport.Field<TextBox>(form, "c_txtServer").Text = "127.0.0.1";
							TestSupport.Field<TextBox>(form, "c_txtPort").Text = port.ToString();
							TestSupport.Field<TextBox>(form, "c_txtUsername").Text = "admin";
							TestSupport.Field<TextBox>(form, "c_txtPassword").Text = "admin";
							TestSupport.Field<MenuItem>(form, "c_mnuOk").PerformClick();
							Assert.Equal(DialogResult.OK, form.DialogResult);
						}
						ModelFacade.LogOff();
					});
					user.Join();
				}
				Assert.Equal(1, asked);
				CertificateDetail accepted = Assert.Single(CertificatePolicy.Instance.Certificates);
				Assert.True(accepted.IsPermanent);
				Assert.Equal("127.0.0.1", accepted.IssuedToName);
			}
			finally
			{
				foreach (CertificateDetail detail in CertificatePolicy.Instance.Certificates.ToList())
				{
					CertificatePolicy.Instance.DeleteCertificate(detail);
				}
				ServicePointManager.CertificatePolicy = previous;
				// The log-on form saved SSL as ticked; later log-on forms start unticked again.
				TextStorage settings = TextStorageService.LoadStorage();
				settings.GetSection("Login").SetValue("SSL", false.ToString());
				settings.Save();
			}
		}
	}
}
