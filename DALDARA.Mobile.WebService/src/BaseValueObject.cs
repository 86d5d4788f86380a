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
    [XmlType(Namespace="http://vo.dsmf.daldara.com")]
    [XmlInclude(typeof(ValueObject))]
    [XmlInclude(typeof(StringEncodingVO))]
    [XmlInclude(typeof(AlarmVO))]
    [XmlInclude(typeof(WorkOrder))]
    [XmlInclude(typeof(WorkOrderTask))]
    [XmlInclude(typeof(WorkOrderAddTask))]
    [XmlInclude(typeof(WorkOrderConnectCableTask))]
    [XmlInclude(typeof(WorkOrderDisconnectCableTask))]
    [XmlInclude(typeof(WorkOrderMoveTask))]
    [XmlInclude(typeof(WorkOrderRemoveTask))]
    [XmlInclude(typeof(WorkOrderSystemTask))]
    [XmlInclude(typeof(WorkOrderUserTask))]
    [XmlInclude(typeof(RevisionVO))]
    [XmlInclude(typeof(UserVO))]
    [XmlInclude(typeof(LicenseVO))]
    [XmlInclude(typeof(LicenseExpiryVO))]
    [XmlInclude(typeof(DeviceGroupVO))]
    [XmlInclude(typeof(GeneralFailureVO))]
    [XmlInclude(typeof(ModelWriteLock))]
    public class BaseValueObject {
    }
}
