namespace SOLMERENRoster {

    /// <summary>
    /// The program's fixed settings, in the shape Visual Studio generates. The defaults are what the
    /// code implies: 30 is the optimiser's own tabu list length, the roster lengths offered run to
    /// four weeks before the 29 to 31 day months, and 25 and 3 are the limits the examples in
    /// RosterOptimizer and PageTabsControl use. SPPMode and DefaultMdp are blank: their values are
    /// not in the source.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class AppSettings : global::System.Configuration.ApplicationSettingsBase {

        private static AppSettings defaultInstance = ((AppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings())));

        public static AppSettings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int APNoImprovMax {
            get {
                return ((int)(this["APNoImprovMax"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int APTabuListLength {
            get {
                return ((int)(this["APTabuListLength"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultMdp {
            get {
                return ((string)(this["DefaultMdp"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MaxNbLoadedSchedules {
            get {
                return ((int)(this["MaxNbLoadedSchedules"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int MaxNbWeeks {
            get {
                return ((int)(this["MaxNbWeeks"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SPPMode {
            get {
                return ((string)(this["SPPMode"]));
            }
        }
    }
}
