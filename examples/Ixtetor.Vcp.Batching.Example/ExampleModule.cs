/*
 * Declares a module that depends on the batching abstractions module.
 */
using Ixtetor.Vcp.Batching;
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Batching.Example;

[DependsOn(typeof(VcpBatchingAbstractionsModule))]
public class ExampleModule : VcpModule
{
}
