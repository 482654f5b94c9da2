/*
 * Maps each contract type to a registration and builds implementations by constructor injection.
 * Transient registrations create a new object on every resolve. Singleton registrations create one
 * on the first resolve and return that cached object afterwards. RegisterInstance supplies the
 * object up front.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ServiceContainer : Container
{
    /// <summary>
    /// Each contract has one entry, and registering the same contract again replaces it.
    /// </summary>
    readonly IDictionary<Type, Registration> _map = new Dictionary<Type, Registration>();

    public ServiceContainer()
    {
    }

    public Container Register<TContract, TImplementation>()
    {
        var rt = new Registration();
        rt.SetLifetime(Lifetime.Transient);
        rt.SetImplementationType(typeof(TImplementation));

        _map[typeof(TContract)] = rt;

        return this;
    }

    public Container RegisterSingleton<TContract, TImplementation>()
    {
        var rt = new Registration();
        rt.SetLifetime(Lifetime.Singleton);
        rt.SetImplementationType(typeof(TImplementation));

        _map[typeof(TContract)] = rt;

        return this;
    }

    public Container RegisterInstance<TContract>(object singleton)
    {
        var rt = new Registration();
        rt.SetLifetime(Lifetime.Singleton);
        rt.SetInstance(singleton);

        _map[typeof(TContract)] = rt;

        return this;
    }

    public T Resolve<T>()
    {
        return (T)ResolveType(typeof(T));
    }

    public object ResolveType(Type type)
    {
        // The dictionary indexer throws KeyNotFoundException for an unregistered type, and this
        // includes any constructor parameter type.
        var registeredType = _map[type];

        var implementation = registeredType.GetImplementationType();
        // A cached instance is returned only for singletons. For RegisterInstance this always
        // happens while the supplied object is non-null.
        if (registeredType.GetInstance() != null &&
            registeredType.GetLifetime() == Lifetime.Singleton)
        {
            return registeredType.GetInstance();
        }

        // Only the first public constructor is used, and GetConstructors does not guarantee any
        // order.
        var constructor = implementation.GetConstructors()[0];
        var parameters = constructor.GetParameters();

        object resolved = null;
        if (parameters.Length == 0)
        {
            resolved = Activator.CreateInstance(implementation);
        }
        else
        {
            var paramList = new List<object>(parameters.Length);
            foreach (var parameter in parameters)
            {
                // Each parameter is resolved through this method recursively, so its own
                // registration and lifetime apply.
                paramList.Add(ResolveType(parameter.ParameterType));
            }

            resolved = constructor.Invoke(paramList.ToArray());
        }

        // After RegisterSingleton<IA, A>, the first resolve caches A here and the second returns
        // the same object. After Register<IB, B>, each resolve builds a new B.
        if (registeredType.GetLifetime() == Lifetime.Singleton)
        {
            registeredType.SetInstance(resolved);
        }

        return resolved;
    }

    sealed class Registration
    {
        Type                _implementation;
        object              _singleton;
        Lifetime            _lifetime;

        public Type GetImplementationType()
            { return _implementation; }

        public void SetImplementationType(Type implementation)
            { _implementation = implementation; }

        public object GetInstance()
            { return _singleton; }

        public void SetInstance(object singleton)
            { _singleton = singleton; }

        public Lifetime GetLifetime()
            { return _lifetime; }

        public void SetLifetime(Lifetime lifetime)
            { _lifetime = lifetime; }
    }
}
