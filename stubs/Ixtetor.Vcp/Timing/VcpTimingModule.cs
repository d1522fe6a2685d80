// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Timing;

public class VcpTimingModule : VcpModule
{
}
