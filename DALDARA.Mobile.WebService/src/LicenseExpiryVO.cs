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
    public class LicenseExpiryVO : BaseValueObject {
        private int daysToExpiryField;
        
        private bool daysToExpiryFieldSpecified;
        
        private ModuleEvaluationLicense[] licensesField;
        
        public int daysToExpiry {
            get {
                return this.daysToExpiryField;
            }
            set {
                this.daysToExpiryField = value;
            }
        }
        
        [XmlIgnore]
        public bool daysToExpirySpecified {
            get {
                return this.daysToExpiryFieldSpecified;
            }
            set {
                this.daysToExpiryFieldSpecified = value;
            }
        }
        
        [XmlArray(IsNullable=true)]
        public ModuleEvaluationLicense[] licenses {
            get {
                return this.licensesField;
            }
            set {
                this.licensesField = value;
            }
        }
    }
}
