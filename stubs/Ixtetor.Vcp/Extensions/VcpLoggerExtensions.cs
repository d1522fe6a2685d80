// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System;

namespace Microsoft.Extensions.Logging;

public static class VcpLoggerExtensions
{
    public static void LogException(this ILogger logger, Exception exception)
    {
        logger.LogError(exception, "{Message}", exception.Message);
    }
}
