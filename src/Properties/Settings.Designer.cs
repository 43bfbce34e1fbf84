namespace MaidPunpun_β_.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool bBouyomi_true {
            get {
                return ((bool)(this["bBouyomi_true"]));
            }
            set {
                this["bBouyomi_true"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool bBouyomi_false {
            get {
                return ((bool)(this["bBouyomi_false"]));
            }
            set {
                this["bBouyomi_false"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool bMail {
            get {
                return ((bool)(this["bMail"]));
            }
            set {
                this["bMail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("USER")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UserName {
            get {
                return ((string)(this["UserName"]));
            }
            set {
                this["UserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("めいど")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MaidName {
            get {
                return ((string)(this["MaidName"]));
            }
            set {
                this["MaidName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TimeLagMin {
            get {
                return ((int)(this["TimeLagMin"]));
            }
            set {
                this["TimeLagMin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int TimeLagMax {
            get {
                return ((int)(this["TimeLagMax"]));
            }
            set {
                this["TimeLagMax"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool bFirstStart {
            get {
                return ((bool)(this["bFirstStart"]));
            }
            set {
                this["bFirstStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string VocabDir {
            get {
                return ((string)(this["VocabDir"]));
            }
            set {
                this["VocabDir"] = value;
            }
        }
    }
}
