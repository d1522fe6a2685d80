// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ixtetor.Vcp.DependencyInjection;

namespace Microsoft.Extensions.DependencyInjection;

public static class ServiceCollectionRegistrationActionExtensions
{
    private static readonly ConditionalWeakTable<IServiceCollection, List<Action<OnServiceRegisteredContext>>> RegistrationActions = new();

    /// <summary>
    /// Calls <paramref name="registrationAction"/> for each class that is registered by convention from now on.
    /// </summary>
    public static void OnRegistered(this IServiceCollection services, Action<OnServiceRegisteredContext> registrationAction)
    {
        GetRegistrationActions(services).Add(registrationAction);
    }

    internal static List<Action<OnServiceRegisteredContext>> GetRegistrationActions(this IServiceCollection services)
    {
        return RegistrationActions.GetOrCreateValue(services);
    }
}
