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
    [XmlType(Namespace="http://vo.event.services.dsmf.daldara.com")]
    public class ModelChangeEventRegistrationVO {
        private string modelChangeEventClassField;
        
        private string valueObjectClassField;
        
        [XmlElement(IsNullable=true)]
        public string modelChangeEventClass {
            get {
                return this.modelChangeEventClassField;
            }
            set {
                this.modelChangeEventClassField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string valueObjectClass {
            get {
                return this.valueObjectClassField;
            }
            set {
                this.valueObjectClassField = value;
            }
        }
    }
}
