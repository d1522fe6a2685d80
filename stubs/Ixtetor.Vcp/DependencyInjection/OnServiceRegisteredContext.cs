// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Ixtetor.Vcp.DependencyInjection;

public class OnServiceRegisteredContext
{
    public Type ImplementationType { get; }

    public OnServiceRegisteredContext(Type implementationType)
    {
        ImplementationType = implementationType;
    }
}
