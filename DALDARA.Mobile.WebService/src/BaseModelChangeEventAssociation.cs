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
    [XmlInclude(typeof(AddEvent))]
    [XmlInclude(typeof(RemoveEvent))]
    [XmlType(Namespace="http://events.event.services.dsmf.daldara.com")]
    public class BaseModelChangeEventAssociation : BaseModelChangeEvent {
        private BaseValueObject associationDataField;
        
        private ValueObject secondaryValueObjectField;
        
        [XmlElement(IsNullable=true)]
        public BaseValueObject associationData {
            get {
                return this.associationDataField;
            }
            set {
                this.associationDataField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public ValueObject secondaryValueObject {
            get {
                return this.secondaryValueObjectField;
            }
            set {
                this.secondaryValueObjectField = value;
            }
        }
    }
}
