namespace PDA_Bind.interPort {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webs/")]
    public partial class boxTrayCollectBean {
        
        private string box_codeField;
        
        private string tray_codeField;
        
        private int numField;
        
        private string material_codeField;
        
        private string unitField;
        
        private string produciton_order_codeField;
        
        private string purchase_orderField;
        
        private string purchase_order_numField;
        
        private string sale_codeField;
        
        private string sale_code_numField;
        
        private string operation_personField;
        
        private string operation_dateField;
        
        private int is_okField;
        
        private int box_num_totalField;
        
        private int is_mixField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string box_code {
            get {
                return this.box_codeField;
            }
            set {
                this.box_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tray_code {
            get {
                return this.tray_codeField;
            }
            set {
                this.tray_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int num {
            get {
                return this.numField;
            }
            set {
                this.numField = value;
            }
        }
        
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
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string produciton_order_code {
            get {
                return this.produciton_order_codeField;
            }
            set {
                this.produciton_order_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string purchase_order {
            get {
                return this.purchase_orderField;
            }
            set {
                this.purchase_orderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string purchase_order_num {
            get {
                return this.purchase_order_numField;
            }
            set {
                this.purchase_order_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sale_code {
            get {
                return this.sale_codeField;
            }
            set {
                this.sale_codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sale_code_num {
            get {
                return this.sale_code_numField;
            }
            set {
                this.sale_code_numField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operation_person {
            get {
                return this.operation_personField;
            }
            set {
                this.operation_personField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operation_date {
            get {
                return this.operation_dateField;
            }
            set {
                this.operation_dateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int is_ok {
            get {
                return this.is_okField;
            }
            set {
                this.is_okField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int box_num_total {
            get {
                return this.box_num_totalField;
            }
            set {
                this.box_num_totalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int is_mix {
            get {
                return this.is_mixField;
            }
            set {
                this.is_mixField = value;
            }
        }
    }
}
