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
    [XmlType(Namespace="http://vo.sfl.change.itil.daldara.com")]
    public class WorkOrder : ValueObject {
        private string assignedToField;
        
        private string commentField;
        
        private string guidField;
        
        private Nullable<long> neededByDateField;
        
        private Nullable<int> orderNumberField;
        
        private Nullable<int> priorityField;
        
        private Nullable<int> statusField;
        
        private bool statusFieldSpecified;
        
        private string summaryField;
        
        [XmlElement(IsNullable=true)]
        public string assignedTo {
            get {
                return this.assignedToField;
            }
            set {
                this.assignedToField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<long> neededByDate {
            get {
                return this.neededByDateField;
            }
            set {
                this.neededByDateField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> orderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [XmlIgnore]
        public bool statusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
    }
}
