// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System.IO;

namespace Ixtetor.Vcp.Content;

public interface IRemoteStreamContent
{
    string? FileName { get; }

    string? ContentType { get; }

    Stream GetStream();
}
