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
    [XmlType(Namespace="http://webservices.devicelaunch.config.daldara.com")]
    public class ClientId {
        private string clientIdField;
        
        [XmlElement(IsNullable=true)]
        public string clientId {
            get {
                return this.clientIdField;
            }
            set {
                this.clientIdField = value;
            }
        }
    }
}
