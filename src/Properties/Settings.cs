using System.Configuration;

namespace ZalnoRen.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono's settings provider writes every setting, and one still at its default as empty, so
        /// the script in IcadSearchJS would be lost at the first save. Each value is set to itself
        /// before saving so that it is written as it is.
        /// </summary>
        public Settings() {
            this.SettingsSaving += (sender, e) => {
                foreach (SettingsPropertyValue value in this.PropertyValues) {
                    value.PropertyValue = value.PropertyValue;
                }
            };
        }
    }
}
