using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DALDARA.Mobile.WebService {
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name="DeviceLaunchWebServiceSoapBinding", Namespace="http://services.daldara.com/DeviceLaunchWebService")]
    public class DeviceLaunchWebService : SoapHttpClientProtocol {
        public DeviceLaunchWebService() {
            this.Url = "http://localhost:8080/services/DeviceLaunchWebService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/DeviceLaunchWebService", ResponseNamespace="http://services.daldara.com/DeviceLaunchWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public ClientId registerClient() {
            object[] results = this.Invoke("registerClient", new object[] {});
            return ((ClientId)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/DeviceLaunchWebService", ResponseNamespace="http://services.daldara.com/DeviceLaunchWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void refreshClientId([XmlElement(IsNullable=true)] ClientId clientId) {
            this.Invoke("refreshClientId", new object[] {
                        clientId});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/DeviceLaunchWebService", ResponseNamespace="http://services.daldara.com/DeviceLaunchWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getLinkForDeviceIp([XmlElement(IsNullable=true)] ClientId clientId, [XmlElement(IsNullable=true)] string server, int port, bool ssl, [XmlElement(IsNullable=true)] string ipAddress) {
            object[] results = this.Invoke("getLinkForDeviceIp", new object[] {
                        clientId,
                        server,
                        port,
                        ssl,
                        ipAddress});
            return ((string)(results[0]));
        }
    }
}
