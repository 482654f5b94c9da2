/*
 * Maps a contract type to either a type to build or a fixed object, and builds objects on request.
 * ResolveType uses the first public constructor that reflection returns and resolves each of its
 * parameters the same way. A singleton registration keeps the first object it builds and returns
 * that object afterwards. Registering the same contract again replaces the earlier registration.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class ServiceContainer : IServiceRegistry
{
    /// <summary>
    /// The registrations are keyed by contract type. Assigning through the indexer overwrites any
    /// existing entry.
    /// </summary>
    private readonly IDictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();

    public ServiceContainer()
    {
    }

    public IServiceRegistry RegisterType<TContract, TImplementation>()
    {
        var item = new Registration();
        item.SetLifetime(Lifetime.Transient);
        item.SetImplementationType(typeof(TImplementation));
        registrations[typeof(TContract)] = item;
        return this;
    }

    public IServiceRegistry RegisterSingleton<TContract, TImplementation>()
    {
        var item = new Registration();
        item.SetLifetime(Lifetime.Singleton);
        item.SetImplementationType(typeof(TImplementation));
        registrations[typeof(TContract)] = item;
        return this;
    }

    public IServiceRegistry RegisterInstance<TContract>(object instance)
    {
        var item = new Registration();
        item.SetLifetime(Lifetime.Singleton);
        // There is no implementation type here. ResolveType returns the stored object directly as
        // long as it is not null.
        item.SetInstance(instance);
        registrations[typeof(TContract)] = item;
        return this;
    }

    public T Resolve<T>()
    {
        // The cast throws if the stored or built object is not a T, which RegisterInstance does
        // not prevent because it accepts any object.
        return (T) ResolveType(typeof(T));
    }

    IServiceRegistry IServiceRegistry.RegisterType<TContract, TImplementation>() { return RegisterType<TContract, TImplementation>(); }

    IServiceRegistry IServiceRegistry.RegisterInstance<TContract>(object instance) { return RegisterInstance<TContract>(instance); }

    T IServiceRegistry.Get<T>() { return Resolve<T>(); }

    public object ResolveType(Type type)
    {
        // The dictionary indexer throws KeyNotFoundException for an unregistered type. This
        // includes a constructor parameter type met during a recursive resolve.
        var framework = registrations[type];
        var implementationType = framework.GetImplementationType();
        if (framework.GetInstance() != null)
        {
            if (framework.GetLifetime() == Lifetime.Singleton)
            {
                return framework.GetInstance();
            }
        }

        // The first entry of the array is taken, which throws if the type has no public
        // constructor. Reflection does not promise an order, so for a type with several
        // constructors, which one is used is not fixed.
        var constructors = implementationType.GetConstructors()[0];
        var parameters = constructors.GetParameters();
        object instance = null;
        if (parameters.Length == 0)
        {
            instance = Activator.CreateInstance(implementationType);
        }
        else
        {
            var instances = new List<object>(parameters.Length);
            foreach (ParameterInfo parameterInfo in parameters)
            {
                // Each parameter type is looked up and built exactly like a top-level request, so
                // it must be registered too.
                instances.Add(ResolveType(parameterInfo.ParameterType));
            }
            instance = constructors.Invoke(instances.ToArray());
        }

        // A transient registration builds a new object on every call. A singleton registration
        // stores the object, so the instance check above returns it next time.
        if (framework.GetLifetime() == Lifetime.Singleton)
        {
            framework.SetInstance(instance);
        }
        return instance;
    }

    private enum Lifetime
    {
        Transient = 0,
        Singleton = 1
    }

    private sealed class Registration
    {
        private Type implementationType;
        private object instance;
        private Lifetime lifetime;

        public Type GetImplementationType()
        {
            return implementationType;
        }

        public void SetImplementationType(Type a)
        {
            implementationType = a;
        }

        public object GetInstance()
        {
            return instance;
        }

        public void SetInstance(object a)
        {
            instance = a;
        }

        public Lifetime GetLifetime()
        {
            return lifetime;
        }

        public void SetLifetime(Lifetime a)
        {
            lifetime = a;
        }
    }
}
