// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.ObjectExtending;

public class VcpObjectExtendingModule : VcpModule
{
}
