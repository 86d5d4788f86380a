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
    public class WorkOrderMoveTask : WorkOrderTask {
        private string destinationItemNameField;
        
        private string destinationItemUUIDField;
        
        private string equipmentNameField;
        
        private string sourceItemNameField;
        
        private string sourceItemUUIDField;
        
        [XmlElement(IsNullable=true)]
        public string destinationItemName {
            get {
                return this.destinationItemNameField;
            }
            set {
                this.destinationItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string destinationItemUUID {
            get {
                return this.destinationItemUUIDField;
            }
            set {
                this.destinationItemUUIDField = value;
            }
        }
        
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
        public string sourceItemName {
            get {
                return this.sourceItemNameField;
            }
            set {
                this.sourceItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string sourceItemUUID {
            get {
                return this.sourceItemUUIDField;
            }
            set {
                this.sourceItemUUIDField = value;
            }
        }
    }
}
