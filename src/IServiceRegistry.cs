/// <summary>
/// The service container as its callers see it (ServiceLocator.GetService). The registrations
/// return the container, so calls chain; the resolvers return the registered implementation.
/// </summary>
internal interface IServiceRegistry
{
    /// <summary>Maps a contract to an implementation type, built anew on each resolve.</summary>
    IServiceRegistry RegisterType<TContract, TImplementation>();

    /// <summary>Maps a contract to a ready instance.</summary>
    IServiceRegistry RegisterInstance<TContract>(object instance);

    T Resolve<T>();

    T Get<T>();
}
