/*
 * Exporter that produces no output: every overload ignores its data, name and file type. Each
 * completes at once with the same shared empty stream or the same shared content object.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching;

[Dependency(TryRegister = true)]
public class NullExporterProvider : IExporterProvider, ISingletonDependency
{
    /// <summary>
    /// Stream.Null discards writes, reads as zero bytes and ignores Dispose, so a caller that
    /// disposes the returned stream does not affect later calls.
    /// </summary>
    private static readonly Stream _nullStreamCache = Stream.Null;
    /// <summary>
    /// One content wrapper is built for the process and handed to every caller; it is created
    /// without a file name or content type argument.
    /// </summary>
    private static readonly IRemoteStreamContent _nullStreamContentCache = new RemoteStreamContent(_nullStreamCache);

    /// <inheritdoc/>
    public Task<IRemoteStreamContent> ExportAsync<T>(ICollection<T> data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new()
    {
        return Task.FromResult(_nullStreamContentCache);
    }
    /// <inheritdoc/>
    public Task<IRemoteStreamContent> ExportAsync(DataTable data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(_nullStreamContentCache);
    }

    /// <inheritdoc/>
    public Task<Stream> ExportAsync<T>(ICollection<T> data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new()
    {
        return Task.FromResult(_nullStreamCache);
    }
    /// <inheritdoc/>
    public Task<Stream> ExportAsync(DataTable data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(_nullStreamCache);
    }
}
