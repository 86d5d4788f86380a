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
    public class LicenseVO : BaseValueObject {
        private Nullable<int> licenseCodeField;
        
        private bool licenseCodeFieldSpecified;
        
        private int licenseCountField;
        
        private bool licenseCountFieldSpecified;
        
        [XmlElement(IsNullable=true)]
        public Nullable<int> licenseCode {
            get {
                return this.licenseCodeField;
            }
            set {
                this.licenseCodeField = value;
            }
        }
        
        [XmlIgnore]
        public bool licenseCodeSpecified {
            get {
                return this.licenseCodeFieldSpecified;
            }
            set {
                this.licenseCodeFieldSpecified = value;
            }
        }
        
        public int licenseCount {
            get {
                return this.licenseCountField;
            }
            set {
                this.licenseCountField = value;
            }
        }
        
        [XmlIgnore]
        public bool licenseCountSpecified {
            get {
                return this.licenseCountFieldSpecified;
            }
            set {
                this.licenseCountFieldSpecified = value;
            }
        }
    }
}
