using System;
using System.Security.Cryptography.X509Certificates;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// A server certificate as kept by <see cref="ACertificatePolicy"/>, with the names, dates and
	/// fingerprint that are shown to the user
	/// </summary>
	public class CertificateDetail
	{
		public CertificateDetail(X509Certificate certificate)
		{
			m_certificate = new X509Certificate2(certificate);
		}

		/// <summary>
		/// Whether the certificate is saved to the certificates file
		/// </summary>
		public bool IsPermanent { get; set; }

		/// <summary>
		/// True when the given certificate is the same as this one
		/// </summary>
		public bool Validate(X509Certificate certificate)
		{
			if (certificate == null)
			{
				return false;
			}

			byte[] other = certificate.GetRawCertData();
			byte[] own = m_certificate.RawData;

			if (other.Length != own.Length)
			{
				return false;
			}

			for (int i = 0; i < own.Length; i++)
			{
				if (own[i] != other[i])
				{
					return false;
				}
			}

			return true;
		}

		public byte[] GetRawCertData()
		{
			return m_certificate.RawData;
		}

		public string IssuedToName { get { return GetPart(m_certificate.SubjectName, "CN"); } }
		public string IssuedToOrg { get { return GetPart(m_certificate.SubjectName, "O"); } }
		public string IssuedToOrgUnit { get { return GetPart(m_certificate.SubjectName, "OU"); } }
		public string IssuedByName { get { return GetPart(m_certificate.IssuerName, "CN"); } }
		public string IssuedByOrg { get { return GetPart(m_certificate.IssuerName, "O"); } }
		public string IssuedByOrgUnit { get { return GetPart(m_certificate.IssuerName, "OU"); } }
		public string SerialNumber { get { return m_certificate.SerialNumber; } }
		public DateTime IssueDate { get { return m_certificate.NotBefore; } }
		public DateTime Expires { get { return m_certificate.NotAfter; } }
		public string Fingerprint { get { return m_certificate.Thumbprint; } }

		/// <summary>
		/// The value of one attribute (CN, O, OU) of a distinguished name, or an empty string
		/// </summary>
		private static string GetPart(X500DistinguishedName name, string key)
		{
			foreach (string part in name.Decode(X500DistinguishedNameFlags.UseNewLines).Split('\n'))
			{
				string trimmed = part.Trim();

				if (trimmed.StartsWith(key + "=", StringComparison.Ordinal))
				{
					return trimmed.Substring(key.Length + 1);
				}
			}

			return string.Empty;
		}

		private X509Certificate2 m_certificate;
	}
}
