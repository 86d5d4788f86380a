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
    public class WorkOrderAddTask : WorkOrderTask {
        private string equipmentNameField;
        
        private string newItemNameField;
        
        private string newItemUUIDField;
        
        [XmlElement(IsNullable=true)]
        public string equipmentName {
            get {
                return this.equipmentNameField;
            }
            set {
                this.equipmentNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string newItemName {
            get {
                return this.newItemNameField;
            }
            set {
                this.newItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string newItemUUID {
            get {
                return this.newItemUUIDField;
            }
            set {
                this.newItemUUIDField = value;
            }
        }
    }
}
