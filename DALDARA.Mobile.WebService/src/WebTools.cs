/*
 * Prepares SOAP client proxies to reach the server chosen at log-on. It also reads the user's
 * access level and the installed module versions from service results. ConfigureWebClient must run
 * on a proxy before its calls, because it sets the credentials, the timeout and the final URL.
 */
using System.Text;
using System.Net;
using System.Web.Services.Protocols;
using System;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.WebService
{
	public static class WebTools
	{
		/// <summary>
		/// Timeout in milliseconds: 60 * 1000 is 60 seconds.
		/// </summary>
		private const int WEB_CLIENT_TIMEOUT = 60 * 1000;

		public static void ConfigureWebClient(WebClientProtocol webClient, LogOnIdentity logOnIdentity)
		{
			if (webClient == null)
			{
				throw new ArgumentNullException("webClient");
			}
			if (logOnIdentity == null)
			{
				throw new ArgumentNullException("logOnIdentity");
			}

			webClient.Credentials = new NetworkCredential(logOnIdentity.UserName, logOnIdentity.Password);
			webClient.Timeout = WEB_CLIENT_TIMEOUT;
			webClient.PreAuthenticate = true;

			Uri defaultUri = new Uri(webClient.Url);

			StringBuilder urlBuilder = new StringBuilder();
			urlBuilder.Append(logOnIdentity.UseSSL ? "https://" : "http://");
			urlBuilder.Append(logOnIdentity.Server);
			urlBuilder.Append(':');
			urlBuilder.Append(logOnIdentity.Port);
			urlBuilder.Append(defaultUri.AbsolutePath);

			webClient.Url = urlBuilder.ToString();
		}

		/// <summary>
		/// Scans every permission of every role and skips null users, roles and permissions. Once
		/// read-write is seen, a later read-only permission does not reset it. The method returns
		/// true if either permission is present; otherwise it returns false and leaves the role at
		/// ReadOnly.
		/// </summary>
		public static bool GetUserRole(User user, out UserRole userRole)
		{
			bool success = false;
			userRole = UserRole.ReadOnly;

			if (user != null && user.roles != null)
			{
				foreach (Role role in user.roles)
				{
					if (role != null && role.permissions != null)
					{
						foreach (Permission permission in role.permissions)
						{
							if (permission != null)
							{
								switch (permission.name)
								{
									case "PERM_SMA_READWRITE":
										userRole = UserRole.ReadWrite;
										success = true;
										break;
									case "PERM_SMA_READONLY":
										success = true;
										break;
								}
							}
						}
					}
				}
			}
			return success;
		}

		/// <summary>
		/// A version whose module is not found stays empty; if a module name repeats, the last one
		/// wins.
		/// </summary>
		public static void GetModuleVersions(Module[] modules, out string coreVersion, out string changeVersion, out string capacityVersion)
		{
			coreVersion = "";
			changeVersion = "";
			capacityVersion = "";

			if (modules != null)
			{
				foreach (Module module in modules)
				{
					switch (module.name)
					{
						case "smaCore":
							coreVersion = module.version;
							break;
						case "change":
							changeVersion = module.version;
							break;
						case "capacity":
							capacityVersion = module.version;
							break;
					}
				}
			}
		}
	}
}
