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
    [XmlType(Namespace="http://events.event.services.dsmf.daldara.com")]
    [XmlInclude(typeof(RemoveEvent))]
    [XmlInclude(typeof(UpdateEvent))]
    [XmlInclude(typeof(CreateEvent))]
    [XmlInclude(typeof(AddEvent))]
    [XmlInclude(typeof(BaseModelChangeEventAssociation))]
    [XmlInclude(typeof(ChangeEvent))]
    [XmlInclude(typeof(DeleteEvent))]
    public class BaseModelChangeEvent : Event {
        private BaseValueObject valueObjectField;
        
        [XmlElement(IsNullable=true)]
        public BaseValueObject valueObject {
            get {
                return this.valueObjectField;
            }
            set {
                this.valueObjectField = value;
            }
        }
    }
}
