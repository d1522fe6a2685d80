// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Ixtetor.Vcp.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
public class DependencyAttribute : Attribute
{
    /// <summary>
    /// Registers the class only for the services that have no registration yet.
    /// </summary>
    public bool TryRegister { get; set; }
}
