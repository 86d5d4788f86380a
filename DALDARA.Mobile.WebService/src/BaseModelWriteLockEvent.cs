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
    [XmlInclude(typeof(ModelWriteLockExpirationWarningEvent))]
    [XmlInclude(typeof(ModelWriteLockReleasedEvent))]
    [XmlInclude(typeof(ModelWriteLockObtainedEvent))]
    [XmlType(Namespace="http://events.lockmanager.server.core.itil.daldara.com")]
    public abstract class BaseModelWriteLockEvent : BaseSystemEvent {
        private ModelWriteLock writeLockField;
        
        [XmlElement(IsNullable=true)]
        public ModelWriteLock writeLock {
            get {
                return this.writeLockField;
            }
            set {
                this.writeLockField = value;
            }
        }
    }
}
