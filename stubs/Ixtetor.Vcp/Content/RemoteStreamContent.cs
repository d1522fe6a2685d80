// Stand-in for the Ixtetor.Vcp framework, which no registry serves: only what Ixtetor.Vcp.Batching calls.
using System.IO;

namespace Ixtetor.Vcp.Content;

public class RemoteStreamContent : IRemoteStreamContent
{
    private readonly Stream _stream;

    public string? FileName { get; }

    public string? ContentType { get; }

    public RemoteStreamContent(Stream stream, string? fileName = null, string? contentType = null)
    {
        _stream = stream;
        FileName = fileName;
        ContentType = contentType;
    }

    public Stream GetStream()
    {
        return _stream;
    }
}
