/*
 * Decides whether a server certificate is accepted. The base policy's verdict is tried first. If
 * it rejects, the user is shown the certificate in a dialog and may still accept it. A single
 * instance, created on first access through Instance, serves as the policy.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

using DALDARA.Mobile.Foundation;


namespace DALDARA.Mobile.MainApplication
{
	public class CertificatePolicy : ACertificatePolicy
	{
		static CertificatePolicy s_singelton = null;

		CertificatePolicy()
			: base()
		{
		}

		static public CertificatePolicy Instance
		{
			get
			{
				if (s_singelton ==null)
				{
					s_singelton = new CertificatePolicy();
				}
				return s_singelton;
			}
		}

		public override bool CheckValidationResult
            (ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
		{
			try
			{
				if (base.CheckValidationResult(srvPoint, certificate, request, certificateProblem))
				{
					return true;
				}

				// Show Acceptance form
				CertificateDetail certDetail = new CertificateDetail(certificate);
				using (SslCertificateAcceptForm certificateForm = new SslCertificateAcceptForm(certDetail))
				{
					if (certificateForm.ShowDialog() == DialogResult.OK)
					{
						return true;
					}
				}				
			}
			catch(Exception ex)
			{
				TraceEx.WriteException(ex);
			}
			return false;
		}

	}
}
