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
    [WebServiceBinding(Name="WorkOrderServiceSoapBinding", Namespace="http://services.daldara.com/WorkOrderService")]
    public class WorkOrderService : SoapHttpClientProtocol {
        public WorkOrderService() {
            this.Url = "http://localhost:8080/services/WorkOrderService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderService", ResponseNamespace="http://services.daldara.com/WorkOrderService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public WorkOrder[] getFilteredWorkOrders([XmlElement(IsNullable=true)] IFilterData filter) {
            object[] results = this.Invoke("getFilteredWorkOrders", new object[] {
                        filter});
            return ((WorkOrder[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderService", ResponseNamespace="http://services.daldara.com/WorkOrderService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public WorkOrderTask[] getWorkOrderTasks([XmlElement(IsNullable=true)] WorkOrder workOrder) {
            object[] results = this.Invoke("getWorkOrderTasks", new object[] {
                        workOrder});
            return ((WorkOrderTask[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/WorkOrderService", ResponseNamespace="http://services.daldara.com/WorkOrderService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void updateWorkOrder([XmlElement(IsNullable=true)] WorkOrder workOrder) {
            this.Invoke("updateWorkOrder", new object[] {
                        workOrder});
        }
    }
}
