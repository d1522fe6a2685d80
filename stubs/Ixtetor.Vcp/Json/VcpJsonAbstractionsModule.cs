// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Json;

public class VcpJsonAbstractionsModule : VcpModule
{
}
