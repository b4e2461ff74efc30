// Stand-in for the host's dependency container (Jalbeno.Core.InversionOfControl): named and unnamed
// registrations, singletons and constructor injection of unregistered concrete classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.Logging;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Core.InversionOfControl
{
    public static class Dependency
    {
        /// <summary>The one container behind every static call; a host or test may replace it.</summary>
        public static DependencyContainer Container { get; set; } = new DependencyContainer();

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        public static T Resolve<T>(string name)
        {
            return Container.Resolve<T>(name);
        }

        public static object Resolve(Type type)
        {
            return Container.Resolve(type);
        }

        public static IEnumerable<T> ResolveAll<T>()
        {
            return Container.ResolveAll<T>();
        }
    }

    public class DependencyContainer : IContainerRegistry, IContainerProvider
    {
        private readonly List<Registration> m_registrations = new List<Registration>();
        private readonly HashSet<Type> m_building = new HashSet<Type>();

        public void Register<TFrom, TTo>(string name) where TTo : TFrom
        {
            Add(new Registration(typeof(TFrom), typeof(TTo), name, false));
        }

        public void Register<TFrom, TTo>() where TTo : TFrom
        {
            Add(new Registration(typeof(TFrom), typeof(TTo), null, false));
        }

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Add(new Registration(typeof(TFrom), typeof(TTo), null, true));
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        public T Resolve<T>(string name)
        {
            return (T)Resolve(typeof(T), name);
        }

        public object Resolve(Type type)
        {
            return Resolve(type, null);
        }

        /// <summary>Every registration of T, named and unnamed, in registration order.</summary>
        public IEnumerable<T> ResolveAll<T>()
        {
            return m_registrations.Where(r => r.From == typeof(T)).ToList().Select(r => (T)Create(r)).ToList();
        }

        private void Add(Registration registration)
        {
            // A second registration under the same type and name replaces the first.
            m_registrations.RemoveAll(r => r.From == registration.From && r.Name == registration.Name);
            m_registrations.Add(registration);
        }

        private Registration Find(Type type, string name)
        {
            return m_registrations.LastOrDefault(r => r.From == type && r.Name == name);
        }

        private object Resolve(Type type, string name)
        {
            var registration = Find(type, name);
            if (registration != null)
            {
                return Create(registration);
            }
            if (name != null)
            {
                throw new InvalidOperationException($"No registration of {type.FullName} named '{name}'.");
            }
            if (type.IsInstanceOfType(this))
            {
                return this;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Lazy<>))
            {
                return CreateLazy(type.GetGenericArguments()[0]);
            }
            if (type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition)
            {
                return Build(type);
            }
            throw new InvalidOperationException($"No registration of {type.FullName}.");
        }

        private object Create(Registration registration)
        {
            if (registration.Instance != null)
            {
                return registration.Instance;
            }
            var instance = Build(registration.To);
            if (registration.Singleton)
            {
                registration.Instance = instance;
            }
            return instance;
        }

        /// <summary>Calls the public constructor with the most parameters, resolving each parameter.</summary>
        private object Build(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                              ?? throw new InvalidOperationException($"{type.FullName} has no public constructor.");
            if (!m_building.Add(type))
            {
                throw new InvalidOperationException($"Circular dependency while building {type.FullName}.");
            }
            try
            {
                var arguments = constructor.GetParameters().Select(p => ResolveParameter(p, type)).ToArray();
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw new InvalidOperationException($"Creating {type.FullName} failed: {ex.InnerException.Message}", ex.InnerException);
            }
            finally
            {
                m_building.Remove(type);
            }
        }

        private object ResolveParameter(ParameterInfo parameter, Type owner)
        {
            var type = parameter.ParameterType;
            if (type == typeof(ILog) && Find(type, null) == null)
            {
                return LogManager.GetLogger(owner);
            }
            return Resolve(type, null);
        }

        private object CreateLazy(Type valueType)
        {
            var method = typeof(DependencyContainer).GetMethod(nameof(MakeLazy), BindingFlags.NonPublic | BindingFlags.Instance);
            return method.MakeGenericMethod(valueType).Invoke(this, null);
        }

        private Lazy<T> MakeLazy<T>()
        {
            return new Lazy<T>(() => (T)Resolve(typeof(T), null));
        }

        private sealed class Registration
        {
            public Registration(Type from, Type to, string name, bool singleton)
            {
                From = from;
                To = to;
                Name = name;
                Singleton = singleton;
            }

            public Type From { get; }
            public Type To { get; }
            public string Name { get; }
            public bool Singleton { get; }
            public object Instance { get; set; }
        }
    }
}
