namespace SOLMERENRoster {
    /// <summary>
    /// Holds a single container created once by the static constructor; GetService always returns
    /// that same instance.
    /// </summary>
    static class ServiceLocator {
        
        private static SOLMERENRoster.Container container;
        
        static ServiceLocator() {
            ServiceLocator.SetContainer(new SOLMERENRoster.ServiceContainer());
        }
        
        public static SOLMERENRoster.Container GetService() {
            return ServiceLocator.container;
        }
        
        private static void SetContainer(SOLMERENRoster.Container value) {
            ServiceLocator.container = value;
        }
    }
}
