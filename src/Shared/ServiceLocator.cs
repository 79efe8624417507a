/*
 * Keeps one process-wide registry that maps a contract type to a lazily created service. Register
 * records which class to build, and Get creates it on first request and returns that same instance
 * afterwards.
 */
using System;
using System.Collections.Generic;

namespace SolraFen.Shared
{
    public sealed class ServiceLocator
    {
        static readonly Lazy<ServiceLocator> instance = new Lazy<ServiceLocator>(() => new ServiceLocator());

        public static ServiceLocator Instance => instance.Value;


        readonly Dictionary<Type, Lazy<object>> registeredServices = new Dictionary<Type, Lazy<object>>();


        public void Register<TContract, TService>() where TService : new()
        {
            // Registering the same contract again replaces the earlier entry, so any instance
            // already created for it is no longer returned. The new() constraint ensures the class
            // has a parameterless constructor for Activator.
            registeredServices[typeof(TContract)] = new Lazy<object>(() => Activator.CreateInstance(typeof(TService)));
        }

        public T Get<T>() where T : class
        {
            // Returns null for an unregistered contract. If the registered class does not
            // implement T, the cast throws an InvalidCastException on that Get.
            return registeredServices.TryGetValue(typeof(T), out var service) ? (T)service.Value : null;
        }
    }
}
