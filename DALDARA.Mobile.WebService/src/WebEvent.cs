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
    public class WebEvent : Event {
        private Event eventField;
        
        private Nullable<ObservableType> observableTypeField;
        
        private bool observableTypeFieldSpecified;
        
        [XmlElement(IsNullable=true)]
        public Event @event {
            get {
                return this.eventField;
            }
            set {
                this.eventField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<ObservableType> observableType {
            get {
                return this.observableTypeField;
            }
            set {
                this.observableTypeField = value;
            }
        }
        
        [XmlIgnore]
        public bool observableTypeSpecified {
            get {
                return this.observableTypeFieldSpecified;
            }
            set {
                this.observableTypeFieldSpecified = value;
            }
        }
    }
}
