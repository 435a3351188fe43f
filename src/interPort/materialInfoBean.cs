namespace PDA_Bind.interPort {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webs/")]
    public partial class materialInfoBean {
        
        private string material_sap_codeField;
        
        private string material_sap_nameField;
        
        private int material_box_countField;
        
        private int material_hu_countField;
        
        private int material_numField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string material_sap_code {
            get {
                return this.material_sap_codeField;
            }
            set {
                this.material_sap_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string material_sap_name {
            get {
                return this.material_sap_nameField;
            }
            set {
                this.material_sap_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_box_count {
            get {
                return this.material_box_countField;
            }
            set {
                this.material_box_countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_hu_count {
            get {
                return this.material_hu_countField;
            }
            set {
                this.material_hu_countField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_num {
            get {
                return this.material_numField;
            }
            set {
                this.material_numField = value;
            }
        }
    }
}
