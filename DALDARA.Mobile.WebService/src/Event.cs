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
    [XmlInclude(typeof(BaseModelWriteLockEvent))]
    [XmlInclude(typeof(BaseSystemEvent))]
    [XmlInclude(typeof(ChangeEvent))]
    [XmlInclude(typeof(ModelWriteLockExpirationWarningEvent))]
    [XmlInclude(typeof(DeleteEvent))]
    [XmlInclude(typeof(ModelWriteLockReleasedEvent))]
    [XmlInclude(typeof(ModelWriteLockObtainedEvent))]
    [XmlInclude(typeof(BaseModelChangeEvent))]
    [XmlInclude(typeof(WebEvent))]
    public class Event {
    }
}
