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
    [XmlType(Namespace="http://events.lockmanager.server.core.itil.daldara.com")]
    public class ModelWriteLockExpirationWarningEvent : BaseModelWriteLockEvent {
        private int minutesUntilExpirationField;
        
        private bool minutesUntilExpirationFieldSpecified;
        
        public int minutesUntilExpiration {
            get {
                return this.minutesUntilExpirationField;
            }
            set {
                this.minutesUntilExpirationField = value;
            }
        }
        
        [XmlIgnore]
        public bool minutesUntilExpirationSpecified {
            get {
                return this.minutesUntilExpirationFieldSpecified;
            }
            set {
                this.minutesUntilExpirationFieldSpecified = value;
            }
        }
    }
}
