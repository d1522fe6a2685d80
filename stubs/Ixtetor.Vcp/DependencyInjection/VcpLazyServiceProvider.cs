// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;
using System.Collections.Generic;

namespace Ixtetor.Vcp.DependencyInjection;

public class VcpLazyServiceProvider : IVcpLazyServiceProvider
{
    private readonly IServiceProvider _serviceProvider;
    private readonly Dictionary<Type, object?> _cachedServices = new();

    public VcpLazyServiceProvider(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public T? LazyGetService<T>()
    {
        return (T?)GetCached(typeof(T), provider => provider.GetService(typeof(T)));
    }

    public T LazyGetService<T>(Func<IServiceProvider, object> factory)
    {
        return (T)GetCached(typeof(T), factory)!;
    }

    public object? GetService(Type serviceType)
    {
        return _serviceProvider.GetService(serviceType);
    }

    private object? GetCached(Type serviceType, Func<IServiceProvider, object?> factory)
    {
        if (!_cachedServices.TryGetValue(serviceType, out var service))
        {
            service = factory(_serviceProvider);
            _cachedServices[serviceType] = service;
        }

        return service;
    }
}
