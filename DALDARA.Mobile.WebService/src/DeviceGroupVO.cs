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
    [XmlType(Namespace="http://deviceassociation.config.daldara.com")]
    public class DeviceGroupVO : BaseValueObject {
        private DeviceGroupDto[] deviceGroupsField;
        
        [XmlArray(IsNullable=true)]
        [XmlArrayItem(Namespace="http://webservices.deviceassociation.config.daldara.com")]
        public DeviceGroupDto[] deviceGroups {
            get {
                return this.deviceGroupsField;
            }
            set {
                this.deviceGroupsField = value;
            }
        }
    }
}
