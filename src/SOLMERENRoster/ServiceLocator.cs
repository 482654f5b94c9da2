/*
 * Holds one process-wide IServiceRegistry, created as a ServiceContainer by the static constructor
 * before first use, and returns it from GetService; the private setter leaves no way to replace it
 * from outside.
 */
namespace SOLMERENRoster {
    static class ServiceLocator {
        
        private static IServiceRegistry container;
        
        static ServiceLocator() {
            ServiceLocator.SetContainer(new ServiceContainer());
        }
        
        public static IServiceRegistry GetService() {
            return ServiceLocator.container;
        }
        
        private static void SetContainer(IServiceRegistry value) {
            ServiceLocator.container = value;
        }
    }
}
