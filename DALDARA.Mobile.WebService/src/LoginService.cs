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
    [WebServiceBinding(Name="LoginServiceSoapBinding", Namespace="http://services.daldara.com/LoginService")]
    public class LoginService : SoapHttpClientProtocol {
        public LoginService() {
            this.Url = "http://localhost:8080/services/LoginService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/LoginService", ResponseNamespace="http://services.daldara.com/LoginService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public User loginUser([XmlElement(IsNullable=true)] string userName, [XmlElement(IsNullable=true)] string password) {
            object[] results = this.Invoke("loginUser", new object[] {
                        userName,
                        password});
            return ((User)(results[0]));
        }
    }
}
