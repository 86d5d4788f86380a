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
    [WebServiceBinding(Name="AlarmHandheldServiceSoapBinding", Namespace="http://services.daldara.com/AlarmHandheldService")]
    public class AlarmHandheldService : SoapHttpClientProtocol {
        public AlarmHandheldService() {
            this.Url = "http://localhost:8080/services/AlarmHandheldService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/AlarmHandheldService", ResponseNamespace="http://services.daldara.com/AlarmHandheldService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public AlarmVO[] getAllActiveAlarms() {
            object[] results = this.Invoke("getAllActiveAlarms", new object[] {});
            return ((AlarmVO[])(results[0]));
        }
    }
}
