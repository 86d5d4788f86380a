/*
 * Base class for an ICertificatePolicy that accepts a server certificate only if it matches an
 * entry in a list. The constructor fills the list from a text file, by default Certificates.dat
 * beside the executing assembly, where each line holds one certificate's raw bytes as decimal
 * numbers joined by '-'. AddCertificate and DeleteCertificate change the list and rewrite the
 * whole file with only the entries marked IsPermanent. CheckValidationResult returns true when any
 * entry's Validate accepts the certificate.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Provides a certifcate policy base that implements ICertificatePolicy and 
	/// maintains a list of accepted certificates in memory and in a file. 
	/// </summary>
	/// <remarks>
	/// The accepted certificates persist so that the user won't be continually 
	/// asked to accept a certificate.
	/// </remarks>
	public abstract class ACertificatePolicy : ICertificatePolicy
	{
		/// <summary>
		/// Creates a new <see cref="ACertificatePolicy"/>
		/// </summary>
		protected ACertificatePolicy() : this(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Certificates.dat"))
		{
		}

		/// <summary>
		/// Creates a new <see cref="ACertificatePolicy"/> with the given filename
		/// to be used to persist the accepted certificates
		/// </summary>
		/// <param name="fileName">The file holding the accepted certificates</param>
		protected ACertificatePolicy(string fileName)
		{
			this.m_filename = fileName;

			m_certificates = new List<CertificateDetail>();
			m_certificatesLock = new object();

			if (File.Exists(m_filename))
			{
				using (StreamReader reader = new StreamReader(m_filename))
				{
					string line;

					while ((line = reader.ReadLine()) != null)
					{
						// A line "12-200-7" becomes the bytes 12, 200 and 7; a part that is not a
						// number from 0 to 255 makes byte.Parse throw out of the constructor.
						string[] stringValues = line.Split('-');

						byte[] byteCertData = new byte[stringValues.Length];

						for (int i = 0; i < stringValues.Length; i++)
						{
							byteCertData[i] = byte.Parse(stringValues[i]);
						}

						X509Certificate certificate = new X509Certificate(byteCertData);

						CertificateDetail certDetail = new CertificateDetail(certificate);
						// Everything read from the file is marked permanent, so the next save
						// writes it back.
						certDetail.IsPermanent = true;

						m_certificates.Add(certDetail);
					}
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the current certificates accepted by the user
		/// </summary>
		public IList<CertificateDetail> Certificates
		{
			get
			{
				// AsReadOnly wraps the live list, so callers see later additions but cannot change
				// the list; changes go through AddCertificate and DeleteCertificate.
				return m_certificates.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a certificate to the list of accepted certificates
		/// </summary>
		/// <param name="certificate">The certificate to add</param>
		public void AddCertificate(CertificateDetail certificate)
		{
			lock (m_certificatesLock)
			{
				m_certificates.Add(certificate);
				// Saving inside the lock keeps the file in step with the list; an entry that is
				// not IsPermanent is accepted while this object lives but never reaches the file.
				SaveCertificates();
			}
		}

		/// <summary>
		/// Deletes a certificate to the list of accepted certificates
		/// </summary>
		/// <param name="certificate">The certificate to delete</param>
		public void DeleteCertificate(CertificateDetail certificate)
		{
			lock (m_certificatesLock)
			{
				// Remove drops the first entry equal to the argument; if none matches, the file is
				// still rewritten.
				m_certificates.Remove(certificate);
				SaveCertificates();
			}
		}

		/// <summary>
		/// Determines if certificate has been accepted
		/// </summary>
		/// <param name="srvPoint">The service point using the certificate</param>
		/// <param name="certificate">The certificate to validate</param>
		/// <param name="request">The request that received the certificate</param>
		/// <param name="certificateProblem">The problem encountered with the certificate</param>
		/// <returns>true if the certificate has been accepted; false otherwise.</returns>
		public virtual bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
		{
			lock (m_certificatesLock)
			{
				foreach (CertificateDetail currentCertDetail in m_certificates)
				{
					if (currentCertDetail.Validate(certificate))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Saves the certificates to the file
		/// </summary>
		private void SaveCertificates()
		{
			// append false replaces the file on every save rather than extending it.
			using (StreamWriter writer = new StreamWriter(m_filename, false))
			{
				foreach (CertificateDetail currentCertificate in m_certificates)
				{
					if (currentCertificate.IsPermanent)
					{
						StringBuilder sb = new StringBuilder();
						byte[] rawBytes = currentCertificate.GetRawCertData();

						for (int i = 0; i < rawBytes.Length; i++)
						{
							// Bytes are written as invariant-culture decimal numbers with '-'
							// between them and none after the last, which is the format the
							// constructor parses.
							sb.Append(rawBytes[i].ToString(System.Globalization.CultureInfo.InvariantCulture));

							if (i < rawBytes.Length - 1)
								sb.Append('-');
						}

						writer.WriteLine(sb.ToString());
					}
				}
				writer.Close();
			}
		}

		/// <summary>
		/// The list of accepted certificates
		/// </summary>
		private List<CertificateDetail> m_certificates;

		/// <summary>
		/// Lock object used to guard the certificate array
		/// </summary>
		private object m_certificatesLock;

		/// <summary>
		/// The name of the file
		/// </summary>
		private string m_filename;
	}
}
