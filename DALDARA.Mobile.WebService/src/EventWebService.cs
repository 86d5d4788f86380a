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
    [WebServiceBinding(Name="EventWebServiceSoapBinding", Namespace="http://services.daldara.com/EventWebService")]
    public class EventWebService : SoapHttpClientProtocol {
        public EventWebService() {
            this.Url = "http://localhost:8080/services/EventWebService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/EventWebService", ResponseNamespace="http://services.daldara.com/EventWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string registerClient() {
            object[] results = this.Invoke("registerClient", new object[] {});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/EventWebService", ResponseNamespace="http://services.daldara.com/EventWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void registerModelChanges1([XmlElement(IsNullable=true)] string clientId, [XmlArray(IsNullable=true)] ModelChangeEventRegistrationVO[] registrations) {
            this.Invoke("registerModelChanges1", new object[] {
                        clientId,
                        registrations});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/EventWebService", ResponseNamespace="http://services.daldara.com/EventWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public WebEvent[] getOrWaitforNewEvents([XmlElement(IsNullable=true)] string clientId, int waitTime) {
            object[] results = this.Invoke("getOrWaitforNewEvents", new object[] {
                        clientId,
                        waitTime});
            return ((WebEvent[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/EventWebService", ResponseNamespace="http://services.daldara.com/EventWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void unregisterModelChanges1([XmlElement(IsNullable=true)] string clientId, [XmlArray(IsNullable=true)] ModelChangeEventRegistrationVO[] registrations) {
            this.Invoke("unregisterModelChanges1", new object[] {
                        clientId,
                        registrations});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/EventWebService", ResponseNamespace="http://services.daldara.com/EventWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void unregisterClient([XmlElement(IsNullable=true)] string clientId) {
            this.Invoke("unregisterClient", new object[] {
                        clientId});
        }
    }
}
