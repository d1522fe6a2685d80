// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System.Collections.Generic;

namespace Ixtetor.Vcp.Data;

public interface IHasExtraProperties
{
    Dictionary<string, object?> ExtraProperties { get; }
}
