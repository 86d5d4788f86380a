using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace DALDARA.Mobile.WebService {
    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://vo.sfl.change.itil.daldara.com")]
    [XmlInclude(typeof(WorkOrderAddTask))]
    [XmlInclude(typeof(WorkOrderConnectCableTask))]
    [XmlInclude(typeof(WorkOrderDisconnectCableTask))]
    [XmlInclude(typeof(WorkOrderMoveTask))]
    [XmlInclude(typeof(WorkOrderRemoveTask))]
    [XmlInclude(typeof(WorkOrderSystemTask))]
    [XmlInclude(typeof(WorkOrderUserTask))]
    public class WorkOrderTask : ValueObject {
        private string guidField;
        
        private Nullable<int> orderNumberField;
        
        private Nullable<int> statusField;
        
        private bool statusFieldSpecified;
        
        [XmlElement(IsNullable=true)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> orderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [XmlIgnore]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
    }
}
