namespace SOLMERENRoster.Properties {
    
    internal sealed partial class Settings {
        
        /// <summary>
        /// Mono 6.8 writes a setting that was never assigned as an empty value, and loses edits made
        /// in place to a collection. Assigning each value to itself first makes every one persist.
        /// </summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
