/*
 * Module that only declares a dependency on the batching abstractions module.
 */
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Batching.Tests;

[DependsOn(typeof(VcpBatchingAbstractionsModule))]
public class TestModule : VcpModule
{
}
