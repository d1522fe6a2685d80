// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
namespace Ixtetor.Vcp.DependencyInjection;

public interface ISingletonDependency
{
}
