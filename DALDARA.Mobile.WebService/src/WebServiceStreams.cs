using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.WebService
{
	/// <summary>
	/// Opens the XML streams the synchronizer reads. Each is served under the path of the web
	/// service it belongs to, on the same server and with the same credentials.
	/// </summary>
	public class WebServiceStreams
	{
		private LogOnIdentity m_logOnIdentity;
		private LogOnResult m_logOnResult;

		public WebServiceStreams(LogOnIdentity logOnIdentity, LogOnResult logOnResult)
		{
			m_logOnIdentity = logOnIdentity;
			m_logOnResult = logOnResult;
		}

		/// <summary>
		/// The room's record followed by those of everything in it.
		/// </summary>
		public Stream GetRoomWithChildren(Guid roomId)
		{
			return OpenStream(new CoreEditorService(), "getRoomWithChildren?roomId=" + roomId.ToString(), null);
		}

		public Stream GetAllCatalogKeywordsWithChildren()
		{
			return OpenStream(new CoreEditorService(), "getAllCatalogKeywordsWithChildren", null);
		}

		public Stream GetAllCatalogEntitiesWithChildren()
		{
			return OpenStream(new CoreEditorService(), "getAllCatalogEntitiesWithChildren", null);
		}

		/// <summary>
		/// The work orders the filter lets through, each with its tasks; the filter is posted as XML.
		/// </summary>
		public Stream GetFilteredWorkOrdersWithTasks(WorkOrderFilter workOrderFilter)
		{
			using (MemoryStream content = new MemoryStream())
			{
				new XmlSerializer(typeof(IFilterData)).Serialize(content, ConvertToWebServiceVO.ConvertWorkOrderFilter(workOrderFilter));
				return OpenStream(new WorkOrderService(), "getFilteredWorkOrdersWithTasks", content.ToArray());
			}
		}

		private Stream OpenStream(SoapHttpClientProtocol webService, string method, byte[] content)
		{
			using (webService)
			{
				WebTools.ConfigureWebClient(webService, m_logOnIdentity);

				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(webService.Url + "/" + method);
				request.Credentials = webService.Credentials;
				request.PreAuthenticate = webService.PreAuthenticate;
				request.Timeout = webService.Timeout;
				if (content != null)
				{
					request.Method = "POST";
					request.ContentType = "text/xml; charset=utf-8";
					request.ContentLength = content.Length;
					using (Stream requestStream = request.GetRequestStream())
					{
						requestStream.Write(content, 0, content.Length);
					}
				}
				return request.GetResponse().GetResponseStream();
			}
		}
	}
}
