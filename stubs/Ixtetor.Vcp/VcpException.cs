// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Ixtetor.Vcp;

public class VcpException : Exception
{
    public VcpException(string message)
        : base(message)
    {
    }
}
