// Stand-in for the host framework's module system (Jalbeno.Framework.Composite.*): module contract,
// module attributes and the container registration/resolution interfaces.
using System;

namespace Jalbeno.Framework.Composite.Ioc
{
    public interface IContainerRegistry
    {
        void Register<TFrom, TTo>(string name) where TTo : TFrom;
        void Register<TFrom, TTo>() where TTo : TFrom;
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
        T Resolve<T>(string name);
        object Resolve(Type type);
    }
}

namespace Jalbeno.Framework.Composite.Modularity
{
    using Jalbeno.Framework.Composite.Ioc;

    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
        void OnInitialized(IContainerProvider containerProvider);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }
}
