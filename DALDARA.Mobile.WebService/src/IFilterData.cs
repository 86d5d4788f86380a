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
    public class IFilterData {
        private int limitField;
        
        private string assignedToField;
        
        private string summaryField;
        
        private int[] statusesField;
        
        private int[] prioritiesField;
        
        private bool dateEnabledField;
        
        private long startDateField;
        
        private long endDateField;
        
        private bool orderNumberEnabledField;
        
        private int startOrderNumberField;
        
        private int endOrderNumberField;
        
        public int limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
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
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
        
        [XmlArray(IsNullable=true)]
        public int[] statuses {
            get {
                return this.statusesField;
            }
            set {
                this.statusesField = value;
            }
        }
        
        [XmlArray(IsNullable=true)]
        public int[] priorities {
            get {
                return this.prioritiesField;
            }
            set {
                this.prioritiesField = value;
            }
        }
        
        public bool dateEnabled {
            get {
                return this.dateEnabledField;
            }
            set {
                this.dateEnabledField = value;
            }
        }
        
        public long startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public long endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public bool orderNumberEnabled {
            get {
                return this.orderNumberEnabledField;
            }
            set {
                this.orderNumberEnabledField = value;
            }
        }
        
        public int startOrderNumber {
            get {
                return this.startOrderNumberField;
            }
            set {
                this.startOrderNumberField = value;
            }
        }
        
        public int endOrderNumber {
            get {
                return this.endOrderNumberField;
            }
            set {
                this.endOrderNumberField = value;
            }
        }
    }
}
