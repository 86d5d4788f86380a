using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace DALDARA.Mobile.WebService {
    [Serializable]
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    [XmlType(Namespace="http://event.services.dsmf.daldara.com")]
    public enum ObservableType {
        
        MODEL,
        
        SYSTEM,
    }
}
