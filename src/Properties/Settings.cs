/*
 * Exposes one shared settings object whose typed properties read and write per-user values through
 * the ApplicationSettingsBase indexer, keyed by the property name string. Each property returns
 * the value from its DefaultSettingValue attribute until a user value is stored. Changes reach the
 * user's settings store only when Save is called on the instance.
 */
namespace SuperMultiMode.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so access from several threads is serialized. The
        /// cast is needed because Synchronized returns the base SettingsBase type.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool m_bPopupMessage {
            get {
                // The indexer returns object, so this cast throws if the stored value is not a
                // bool. The key string must match a defined setting name exactly.
                return ((bool)(this["m_bPopupMessage"]));
            }
            set {
                this["m_bPopupMessage"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string m_strLastPort {
            get {
                // The default is the empty string, so the first read before any save returns ""
                // rather than null.
                return ((string)(this["m_strLastPort"]));
            }
            set {
                this["m_strLastPort"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int m_nLastPalette {
            get {
                return ((int)(this["m_nLastPalette"]));
            }
            set {
                this["m_nLastPalette"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11")]
        public int m_nLastXNum {
            get {
                // Returns 11 until another value has been stored for this user.
                return ((int)(this["m_nLastXNum"]));
            }
            set {
                this["m_nLastXNum"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7")]
        public int m_nLastYNum {
            get {
                // Returns 7 until another value has been stored for this user.
                return ((int)(this["m_nLastYNum"]));
            }
            set {
                this["m_nLastYNum"] = value;
            }
        }
    }
}
