namespace XNetABox.Instance.UI.ABox {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0" +
        ".0.0")]
    internal sealed partial class ABoxSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ABoxSettings defaultInstance = ((ABoxSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ABoxSettings())));
        
        public static ABoxSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LinkForm_RemoteId {
            get {
                return ((string)(this["LinkForm_RemoteId"]));
            }
            set {
                this["LinkForm_RemoteId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LinkForm_EthId {
            get {
                return ((string)(this["LinkForm_EthId"]));
            }
            set {
                this["LinkForm_EthId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LinkForm_RemotePassword {
            get {
                return ((string)(this["LinkForm_RemotePassword"]));
            }
            set {
                this["LinkForm_RemotePassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ABoxUsing {
            get {
                return ((bool)(this["ABoxUsing"]));
            }
            set {
                this["ABoxUsing"] = value;
            }
        }
    }
}
