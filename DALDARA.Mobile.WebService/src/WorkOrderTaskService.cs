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
    [WebServiceBinding(Name="WorkOrderTaskServiceSoapBinding", Namespace="http://services.daldara.com/WorkOrderTaskService")]
    public class WorkOrderTaskService : SoapHttpClientProtocol {
        public WorkOrderTaskService() {
            this.Url = "http://localhost:8080/services/WorkOrderTaskService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderTaskService", ResponseNamespace="http://services.daldara.com/WorkOrderTaskService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] updateWorkOrderTaskGetGuidAssignment([XmlElement(IsNullable=true)] WorkOrderTask task) {
            object[] results = this.Invoke("updateWorkOrderTaskGetGuidAssignment", new object[] {
                        task});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderTaskService", ResponseNamespace="http://services.daldara.com/WorkOrderTaskService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] executePlannedChange([XmlElement(IsNullable=true)] string equipmentId) {
            object[] results = this.Invoke("executePlannedChange", new object[] {
                        equipmentId});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderTaskService", ResponseNamespace="http://services.daldara.com/WorkOrderTaskService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void cancelPlannedChange([XmlElement(IsNullable=true)] string equipmentId) {
            this.Invoke("cancelPlannedChange", new object[] {
                        equipmentId});
        }
    }
}
