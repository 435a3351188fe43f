namespace PDA_Bind.interPort {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webs/")]
    public partial class mesMaterialBean {
        
        private string material_codeField;
        
        private string material_type_codeField;
        
        private string material_nameField;
        
        private int material_typeField;
        
        private int material_controlField;
        
        private int material_have_box_codeField;
        
        private int material_box_numField;
        
        private int label_idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string material_code {
            get {
                return this.material_codeField;
            }
            set {
                this.material_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string material_type_code {
            get {
                return this.material_type_codeField;
            }
            set {
                this.material_type_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string material_name {
            get {
                return this.material_nameField;
            }
            set {
                this.material_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_type {
            get {
                return this.material_typeField;
            }
            set {
                this.material_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_control {
            get {
                return this.material_controlField;
            }
            set {
                this.material_controlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_have_box_code {
            get {
                return this.material_have_box_codeField;
            }
            set {
                this.material_have_box_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int material_box_num {
            get {
                return this.material_box_numField;
            }
            set {
                this.material_box_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int label_id {
            get {
                return this.label_idField;
            }
            set {
                this.label_idField = value;
            }
        }
    }
}
