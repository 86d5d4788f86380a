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
    public class WorkOrderRemoveTask : WorkOrderTask {
        private string equipmentNameField;
        
        private string removeItemNameField;
        
        private string removeItemUUIDField;
        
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
        public string removeItemName {
            get {
                return this.removeItemNameField;
            }
            set {
                this.removeItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string removeItemUUID {
            get {
                return this.removeItemUUIDField;
            }
            set {
                this.removeItemUUIDField = value;
            }
        }
    }
}
