// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Ixtetor.Vcp.DependencyInjection;

public interface IVcpLazyServiceProvider : IServiceProvider
{
    /// <summary>
    /// Resolves <typeparamref name="T"/> the first time and gives back that instance (or null) afterwards.
    /// </summary>
    T? LazyGetService<T>();

    /// <summary>
    /// Keeps what <paramref name="factory"/> makes the first time and gives it back afterwards.
    /// </summary>
    T LazyGetService<T>(Func<IServiceProvider, object> factory);
}
