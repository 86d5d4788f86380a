/*
 * Stand-in for the program's server: its SOAP web services (/services/<Service>, document/literal
 * wrapped, with the proxies of the web-service part as the contract) and its XML streams, served by
 * HttpListener on 127.0.0.1 with Basic authentication, over HTTP or HTTPS.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using DALDARA.Mobile.WebService;

namespace DALDARA.Mobile.StandInServer
{
	/// <summary>
	/// The running server; Start it on a port, Dispose it to stop.
	/// </summary>
	public sealed class Server : IDisposable
	{
		private const string SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/";

		private readonly HttpListener m_listener = new HttpListener();
		private readonly Store m_store;
		private readonly Dictionary<string, Tuple<XmlSerializer, XmlSerializer, bool>> m_serializers = new Dictionary<string, Tuple<XmlSerializer, XmlSerializer, bool>>();

		private Server(int port, bool https, string dataFile)
		{
			m_store = new Store(dataFile ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data.xml"));
			if (https)
			{
				InstallCertificate(port);
			}
			m_listener.Prefixes.Add((https ? "https" : "http") + "://127.0.0.1:" + port + "/");
			m_listener.AuthenticationSchemeSelectorDelegate = request =>
				request.Url.AbsolutePath.StartsWith("/devicelaunch", StringComparison.Ordinal) ? AuthenticationSchemes.Anonymous : AuthenticationSchemes.Basic;
			m_listener.Start();
			Thread thread = new Thread(Listen);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Starts a server on 127.0.0.1:port with the given data file (default: data.xml beside the assembly).
		/// </summary>
		public static Server Start(int port, bool https = false, string dataFile = null)
		{
			return new Server(port, https, dataFile);
		}

		/// <summary>
		/// Runs a console command (raise or resolve an alarm) and returns its answer.
		/// </summary>
		public string Command(string line)
		{
			return m_store.Command(line);
		}

		public void Dispose()
		{
			// Stop ends IsListening, so the accept loop ends instead of retrying on a closed listener
			m_listener.Stop();
			m_listener.Close();
		}

		/// <summary>
		/// Mono's HttpListener takes the certificate of an HTTPS port from ~/.config/.mono/httplistener;
		/// a self-signed one for 127.0.0.1 is made there with openssl when missing.
		/// </summary>
		private static void InstallCertificate(int port)
		{
			string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
			string certificate = Path.Combine(directory, port + ".cer");
			if (File.Exists(certificate))
			{
				return;
			}
			Directory.CreateDirectory(directory);
			string pem = Path.Combine(directory, port + ".pem");
			OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 -keyout \"" + pem + "\" -outform DER -out \"" + certificate + "\"");
			OpenSsl("rsa -in \"" + pem + "\" -outform PVK -pvk-none -out \"" + Path.Combine(directory, port + ".pvk") + "\"");
			File.Delete(pem);
		}

		private static void OpenSsl(string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("openssl", arguments);
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process process = Process.Start(info))
			{
				process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException("openssl " + arguments + " failed");
				}
			}
		}

		private void Listen()
		{
			while (m_listener.IsListening)
			{
				try
				{
					HttpListenerContext context = m_listener.GetContext();
					ThreadPool.QueueUserWorkItem(state =>
					{
						try
						{
							Serve(context);
						}
						catch (Exception)
						{
							// the listener was closed under the request
						}
					});
				}
				catch (Exception)
				{
				}
			}
		}

		private void Serve(HttpListenerContext context)
		{
			try
			{
				HttpListenerBasicIdentity identity = context.User == null ? null : context.User.Identity as HttpListenerBasicIdentity;
				string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
				if (path[0] == "devicelaunch")
				{
					string page = m_store.DeviceLaunchPage(context.Request.QueryString["client"], context.Request.QueryString["ip"]);
					context.Response.StatusCode = page == null ? 404 : 200;
					context.Response.ContentType = "text/html; charset=utf-8";
					Write(context, page ?? "<html><body>Not found</body></html>");
				}
				else if (identity == null || !m_store.CheckUser(identity.Name, identity.Password))
				{
					context.Response.StatusCode = 401;
					context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"services\"");
				}
				else if (path.Length == 3 && path[0] == "services")
				{
					ServeStream(context, path[2]);
				}
				else if (path.Length == 2 && path[0] == "services")
				{
					ServeSoap(context, path[1], identity.Name);
				}
				else
				{
					context.Response.StatusCode = 404;
				}
			}
			catch (Exception exception)
			{
				// the client has gone (an aborted long poll) or sent no usable request
				Console.Error.WriteLine(exception.Message);
				context.Response.Abort();
				return;
			}
			context.Response.Close();
		}

		private static void Write(HttpListenerContext context, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		private void ServeStream(HttpListenerContext context, string method)
		{
			context.Response.ContentType = "text/xml; charset=utf-8";
			switch (method)
			{
				case "getRoomWithChildren":
					new XmlSerializer(typeof(string[])).Serialize(context.Response.OutputStream, m_store.RoomWithChildren(context.Request.QueryString["roomId"]));
					break;
				case "getAllCatalogKeywordsWithChildren":
					new XmlSerializer(typeof(string[])).Serialize(context.Response.OutputStream, m_store.TagCatalog());
					break;
				case "getAllCatalogEntitiesWithChildren":
					new XmlSerializer(typeof(string[])).Serialize(context.Response.OutputStream, m_store.ProductCatalog());
					break;
				case "getFilteredWorkOrdersWithTasks":
					IFilterData filter = (IFilterData)new XmlSerializer(typeof(IFilterData)).Deserialize(context.Request.InputStream);
					new XmlSerializer(typeof(WorkOrderStream)).Serialize(context.Response.OutputStream, m_store.WorkOrdersWithTasks(filter));
					break;
				default:
					context.Response.StatusCode = 404;
					break;
			}
		}

		/// <summary>
		/// The request and response serializers of an operation, made from the proxy method of the
		/// same name as wsdl-generated clients make theirs.
		/// </summary>
		private Tuple<XmlSerializer, XmlSerializer, bool> Serializers(string service, string operation)
		{
			lock (m_serializers)
			{
				Tuple<XmlSerializer, XmlSerializer, bool> serializers;
				if (!m_serializers.TryGetValue(service + "." + operation, out serializers))
				{
					Type proxy = typeof(CoreEditorService).Assembly.GetType(typeof(CoreEditorService).Namespace + "." + service);
					MethodInfo method = proxy == null || !proxy.IsSubclassOf(typeof(SoapHttpClientProtocol)) ? null : proxy.GetMethod(operation);
					if (method == null)
					{
						throw new NotSupportedException("unknown operation " + service + "." + operation);
					}
					SoapDocumentMethodAttribute soap = (SoapDocumentMethodAttribute)method.GetCustomAttributes(typeof(SoapDocumentMethodAttribute), false)[0];
					XmlReflectionMember[] parameters = method.GetParameters().Select(p => new XmlReflectionMember
					{
						MemberName = p.Name,
						MemberType = p.ParameterType,
						XmlAttributes = new XmlAttributes(p)
					}).ToArray();
					XmlReflectionMember[] result = method.ReturnType == typeof(void) ? new XmlReflectionMember[0] : new[] { new XmlReflectionMember
					{
						MemberName = operation + "Result",
						MemberType = method.ReturnType,
						XmlAttributes = new XmlAttributes(method.ReturnTypeCustomAttributes)
					} };
					// one mapping per call: two mappings of the same member types clash in Mono's FromMappings
					serializers = Tuple.Create(
						XmlSerializer.FromMappings(new XmlMapping[] { new XmlReflectionImporter().ImportMembersMapping(operation, soap.RequestNamespace, parameters, true) })[0],
						XmlSerializer.FromMappings(new XmlMapping[] { new XmlReflectionImporter().ImportMembersMapping(operation + "Response", soap.ResponseNamespace, result, true) })[0],
						result.Length == 0);
					m_serializers[service + "." + operation] = serializers;
				}
				return serializers;
			}
		}

		private void ServeSoap(HttpListenerContext context, string service, string userName)
		{
			XmlDocument request = new XmlDocument();
			request.Load(context.Request.InputStream);
			XmlElement body = request.DocumentElement.ChildNodes.OfType<XmlElement>().First(e => e.LocalName == "Body");
			XmlElement call = body.ChildNodes.OfType<XmlElement>().First();
			context.Response.ContentType = "text/xml; charset=utf-8";
			object[] response;
			Tuple<XmlSerializer, XmlSerializer, bool> serializers;
			try
			{
				serializers = Serializers(service, call.LocalName);
				object[] arguments = (object[])serializers.Item1.Deserialize(new XmlNodeReader(call));
				object result = m_store.Call(service, call.LocalName, arguments, userName);
				response = serializers.Item3 ? new object[0] : new[] { result };
			}
			catch (Exception exception)
			{
				context.Response.StatusCode = 500;
				Write(context, "<soap:Envelope xmlns:soap=\"" + SOAP_NS + "\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
					+ System.Security.SecurityElement.Escape((exception.InnerException ?? exception).Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
				return;
			}
			using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
			{
				writer.WriteStartElement("soap", "Envelope", SOAP_NS);
				writer.WriteStartElement("soap", "Body", SOAP_NS);
				serializers.Item2.Serialize(writer, response);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}
}
