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
    [XmlType(Namespace="http://handheld.alarm.device.config.daldara.com")]
    public class AlarmVO : ValueObject {
        private Nullable<long> activeTimeField;
        
        private string alarmIdField;
        
        private Nullable<int> alarmSeverityField;
        
        private Nullable<int> alarmStateField;
        
        private string descriptionField;
        
        private string deviceIdField;
        
        private string equipmentIdField;
        
        private Nullable<int> equipmentIdTypeField;
        
        private string recommendedActionField;
        
        private Nullable<long> resolvedTimeField;
        
        private string sensorIDField;
        
        [XmlElement(IsNullable=true)]
        public Nullable<long> activeTime {
            get {
                return this.activeTimeField;
            }
            set {
                this.activeTimeField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string alarmId {
            get {
                return this.alarmIdField;
            }
            set {
                this.alarmIdField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> alarmSeverity {
            get {
                return this.alarmSeverityField;
            }
            set {
                this.alarmSeverityField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> alarmState {
            get {
                return this.alarmStateField;
            }
            set {
                this.alarmStateField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string deviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string equipmentId {
            get {
                return this.equipmentIdField;
            }
            set {
                this.equipmentIdField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> equipmentIdType {
            get {
                return this.equipmentIdTypeField;
            }
            set {
                this.equipmentIdTypeField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string recommendedAction {
            get {
                return this.recommendedActionField;
            }
            set {
                this.recommendedActionField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<long> resolvedTime {
            get {
                return this.resolvedTimeField;
            }
            set {
                this.resolvedTimeField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string sensorID {
            get {
                return this.sensorIDField;
            }
            set {
                this.sensorIDField = value;
            }
        }
    }
}
