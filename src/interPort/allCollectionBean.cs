namespace PDA_Bind.interPort {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://webs/")]
    public partial class allCollectionBean {
        
        private materialBoxCollectBean[] list_mbcField;
        
        private materialTrayCollectBean[] list_mtcField;
        
        private boxTrayCollectBean[] list_btcField;
        
        [System.Xml.Serialization.XmlElementAttribute("list_mbc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public materialBoxCollectBean[] list_mbc {
            get {
                return this.list_mbcField;
            }
            set {
                this.list_mbcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("list_mtc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public materialTrayCollectBean[] list_mtc {
            get {
                return this.list_mtcField;
            }
            set {
                this.list_mtcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("list_btc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public boxTrayCollectBean[] list_btc {
            get {
                return this.list_btcField;
            }
            set {
                this.list_btcField = value;
            }
        }
    }
}
