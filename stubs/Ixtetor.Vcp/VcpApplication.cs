// Stand-in for the Ixtetor.Vcp framework, which no registry serves: the host's part that starts a module.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core.Resolving.Pipeline;
using Autofac.Extensions.DependencyInjection;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Modularity;
using Microsoft.Extensions.DependencyInjection;

namespace Ixtetor.Vcp;

public static class VcpApplication
{
    /// <summary>
    /// Configures the startup module and every module it depends on, registers their assemblies
    /// by convention and builds the container, with property injection.
    /// </summary>
    public static IServiceProvider Create<TStartupModule>()
        where TStartupModule : VcpModule
    {
        var moduleTypes = new List<Type>();
        AddModuleType(typeof(TStartupModule), moduleTypes);
        var modules = moduleTypes.Select(type => (VcpModule)Activator.CreateInstance(type)!).ToList();

        var services = new ServiceCollection();
        var context = new ServiceConfigurationContext(services);

        foreach (var module in modules)
        {
            module.PreConfigureServices(context);
        }

        var assemblies = new HashSet<Assembly>();
        foreach (var module in modules)
        {
            if (assemblies.Add(module.GetType().Assembly))
            {
                RegisterAssembly(services, module.GetType().Assembly);
            }

            module.ConfigureServices(context);
        }

        services.AddTransient<IVcpLazyServiceProvider, VcpLazyServiceProvider>();

        var builder = new ContainerBuilder();
        builder.ComponentRegistryBuilder.Registered += (_, registered) =>
            registered.ComponentRegistration.PipelineBuilding += (_, pipeline) =>
                pipeline.Use(PipelinePhase.Activation, MiddlewareInsertionMode.EndOfPhase, (resolveContext, next) =>
                {
                    next(resolveContext);
                    if (resolveContext.NewInstanceActivated)
                    {
                        resolveContext.InjectProperties(resolveContext.Instance!);
                    }
                });
        builder.Populate(services);

        return new AutofacServiceProvider(builder.Build());
    }

    private static void AddModuleType(Type moduleType, List<Type> moduleTypes)
    {
        if (moduleTypes.Contains(moduleType))
        {
            return;
        }

        foreach (var dependsOn in moduleType.GetCustomAttributes<DependsOnAttribute>())
        {
            foreach (var dependedType in dependsOn.DependedTypes)
            {
                AddModuleType(dependedType, moduleTypes);
            }
        }

        moduleTypes.Add(moduleType);
    }

    private static void RegisterAssembly(IServiceCollection services, Assembly assembly)
    {
        var registrationActions = services.GetRegistrationActions();

        foreach (var type in assembly.GetTypes().Where(type => type.IsClass && !type.IsAbstract && !type.IsGenericType))
        {
            ServiceLifetime lifetime;
            if (typeof(ISingletonDependency).IsAssignableFrom(type))
            {
                lifetime = ServiceLifetime.Singleton;
            }
            else if (typeof(ITransientDependency).IsAssignableFrom(type))
            {
                lifetime = ServiceLifetime.Transient;
            }
            else
            {
                continue;
            }

            var tryRegister = type.GetCustomAttribute<DependencyAttribute>()?.TryRegister == true;
            var serviceTypes = type.GetInterfaces()
                .Where(interfaceType => interfaceType.Name.StartsWith('I') && type.Name.EndsWith(interfaceType.Name.Substring(1), StringComparison.Ordinal))
                .Prepend(type);

            foreach (var serviceType in serviceTypes)
            {
                if (tryRegister && services.Any(descriptor => descriptor.ServiceType == serviceType))
                {
                    continue;
                }

                services.Add(ServiceDescriptor.Describe(serviceType, type, lifetime));
                foreach (var registrationAction in registrationActions)
                {
                    registrationAction(new OnServiceRegisteredContext(type));
                }
            }
        }
    }
}
