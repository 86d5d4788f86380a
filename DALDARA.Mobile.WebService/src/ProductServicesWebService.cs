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
    [WebServiceBinding(Name="ProductServicesWebServiceSoapBinding", Namespace="http://services.daldara.com/ProductServicesWebService")]
    public class ProductServicesWebService : SoapHttpClientProtocol {
        public ProductServicesWebService() {
            this.Url = "http://localhost:8080/services/ProductServicesWebService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/ProductServicesWebService", ResponseNamespace="http://services.daldara.com/ProductServicesWebService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public Module[] getInstalledModules() {
            object[] results = this.Invoke("getInstalledModules", new object[] {});
            return ((Module[])(results[0]));
        }
    }
}
