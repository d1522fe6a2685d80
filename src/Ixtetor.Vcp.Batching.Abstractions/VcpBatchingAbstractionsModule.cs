/*
 * Wires up row parsing. Each service registration whose implementation is a row-parser contributor
 * is recorded, and the recorded types are later added to the parser options under their row type.
 * The default parser and the extra-properties contributor are registered as open generics.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Json;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.ObjectExtending;
using Ixtetor.Vcp.Reflection;
using Ixtetor.Vcp.Timing;

namespace Ixtetor.Vcp.Batching;

[DependsOn(
    typeof(VcpBatchingCoreModule),
    typeof(VcpTimingModule),
    typeof(VcpJsonAbstractionsModule),
    typeof(VcpObjectExtendingModule))]
public class VcpBatchingAbstractionsModule : VcpModule
{
    private void RegisterParserContributor(IServiceCollection services)
    {
        var parserContributorTypes = new List<Type>();

        // The callback only collects types. The Configure delegate reads the list when the options
        // are first built at resolution time, after registration has finished.
        services.OnRegistered(context =>
        {
            if (ReflectionHelper.IsAssignableToGenericType(context.ImplementationType, typeof(IDataTableBatchRowParserContributor<>)))
            {
                // AddIfNotContains records a type once even if it is registered several times.
                parserContributorTypes.AddIfNotContains(context.ImplementationType);
            }
        });

        services.Configure<VcpBatchingDataTableRowParserOptions>(options =>
        {
            foreach (var parserContributorType in parserContributorTypes)
            {
                options.AddContributor(parserContributorType);
            }
        });
    }

    /// <inheritdoc/>
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        RegisterParserContributor(context.Services);
    }

    /// <inheritdoc/>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddTransient(typeof(IDataTableBatchRowParser<>), typeof(DefaultDataTableBatchRowParser<>));
        // Registering the open type itself lets GetDefaultContributors resolve the closed type it
        // builds by reflection.
        context.Services.AddTransient(typeof(ExtraPropertiesDataTableBatchRowParserContributor<>));
        context.Services.AddTransient(typeof(IDataTableBatchRowParserContributor<>),
            typeof(ExtraPropertiesDataTableBatchRowParserContributor<>));
    }
}
