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
    public class WorkOrderDisconnectCableTask : WorkOrderTask {
        private string cableDestinationItemNameField;
        
        private string cableDestinationItemUUIDField;
        
        private string cableSourceItemNameField;
        
        private string cableSourceItemUUIDField;
        
        private string cableUUIDField;
        
        [XmlElement(IsNullable=true)]
        public string cableDestinationItemName {
            get {
                return this.cableDestinationItemNameField;
            }
            set {
                this.cableDestinationItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string cableDestinationItemUUID {
            get {
                return this.cableDestinationItemUUIDField;
            }
            set {
                this.cableDestinationItemUUIDField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string cableSourceItemName {
            get {
                return this.cableSourceItemNameField;
            }
            set {
                this.cableSourceItemNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string cableSourceItemUUID {
            get {
                return this.cableSourceItemUUIDField;
            }
            set {
                this.cableSourceItemUUIDField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string cableUUID {
            get {
                return this.cableUUIDField;
            }
            set {
                this.cableUUIDField = value;
            }
        }
    }
}
