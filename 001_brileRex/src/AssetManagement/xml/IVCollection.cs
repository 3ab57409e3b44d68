namespace IXVEVO.CUE.Gallery.AssetManagement.xml {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class IVCollection {
        
        private string primaryAssetField;
        
        private string nameField;
        
        private int isSharedField;
        
        private string[] linkedAssetsField;
        
        private string locationField;
        
        private string sidecarContentField;
        
        private System.DateTime timestampField;
        
        private int editedField;
        
        /// <remarks/>
        public string PrimaryAsset {
            get {
                return this.primaryAssetField;
            }
            set {
                this.primaryAssetField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public int isShared {
            get {
                return this.isSharedField;
            }
            set {
                this.isSharedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] LinkedAssets {
            get {
                return this.linkedAssetsField;
            }
            set {
                this.linkedAssetsField = value;
            }
        }
        
        /// <remarks/>
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public string SidecarContent {
            get {
                return this.sidecarContentField;
            }
            set {
                this.sidecarContentField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime Timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
            }
        }
        
        /// <remarks/>
        public int Edited {
            get {
                return this.editedField;
            }
            set {
                this.editedField = value;
            }
        }
    }
}
