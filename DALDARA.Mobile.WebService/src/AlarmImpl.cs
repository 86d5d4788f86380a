namespace DALDARA.Mobile.WebService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    using DALDARA.Mobile.Model;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://impl.alarm.device.config.daldara.com")]
    [System.Serializable()]
    public class AlarmImpl {
        
        private System.DateTime activeTimeField;
        
        private bool activeTimeFieldSpecified;
        
        private string alarmIdField;
        
        private System.Nullable<AlarmSeverity> alarmSeverityField;
        
        private bool alarmSeverityFieldSpecified;
        
        private System.Nullable<AlarmState> alarmStateField;
        
        private bool alarmStateFieldSpecified;
        
        private string descriptionField;
        
        private string deviceIDField;
        
        private string recommendedActionField;
        
        private System.DateTime resolvedTimeField;
        
        private bool resolvedTimeFieldSpecified;
        
        private string sensorIDField;

        public System.DateTime activeTime {
            get {
                return this.activeTimeField;
            }
            set {
                this.activeTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activeTimeSpecified {
            get {
                return this.activeTimeFieldSpecified;
            }
            set {
                this.activeTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string alarmId {
            get {
                return this.alarmIdField;
            }
            set {
                this.alarmIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<AlarmSeverity> alarmSeverity {
            get {
                return this.alarmSeverityField;
            }
            set {
                this.alarmSeverityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alarmSeveritySpecified {
            get {
                return this.alarmSeverityFieldSpecified;
            }
            set {
                this.alarmSeverityFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<AlarmState> alarmState {
            get {
                return this.alarmStateField;
            }
            set {
                this.alarmStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool alarmStateSpecified {
            get {
                return this.alarmStateFieldSpecified;
            }
            set {
                this.alarmStateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deviceID {
            get {
                return this.deviceIDField;
            }
            set {
                this.deviceIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string recommendedAction {
            get {
                return this.recommendedActionField;
            }
            set {
                this.recommendedActionField = value;
            }
        }
        
        public System.DateTime resolvedTime {
            get {
                return this.resolvedTimeField;
            }
            set {
                this.resolvedTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool resolvedTimeSpecified {
            get {
                return this.resolvedTimeFieldSpecified;
            }
            set {
                this.resolvedTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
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
