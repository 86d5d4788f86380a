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
    [XmlType(Namespace="http://vo.sfl.handheld.core.itil.daldara.com")]
    public class StringEncodingVO : ValueObject {
        private string stringEncodingField;
        
        [XmlElement(IsNullable=true)]
        public string stringEncoding {
            get {
                return this.stringEncodingField;
            }
            set {
                this.stringEncodingField = value;
            }
        }
    }
}
