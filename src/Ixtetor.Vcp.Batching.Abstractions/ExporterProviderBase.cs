/*
 * Base for exporters: a subclass writes the data to a Stream for the requested file type. The
 * overloads that take a file name wrap that stream into content with a name and MIME type derived
 * from the file type. The logger and clock are resolved lazily from the service provider passed to
 * the constructor.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.Content;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Timing;

namespace Ixtetor.Vcp.Batching;


public abstract class ExporterProviderBase : IExporterProvider, ITransientDependency
{
    public IVcpLazyServiceProvider LazyServiceProvider { get; }
    protected ILoggerFactory? LoggerFactory => LazyServiceProvider.LazyGetService<ILoggerFactory>();
    /// <summary>
    /// The logger category is the runtime subclass's full type name; without a registered
    /// ILoggerFactory, logging goes to NullLogger.
    /// </summary>
    protected ILogger Logger => LazyServiceProvider.LazyGetService<ILogger>(provider =>
        LoggerFactory?.CreateLogger(GetType().FullName!) ?? NullLogger.Instance);
    protected IClock Clock => LazyServiceProvider.LazyGetService<IClock>();

    protected ExporterProviderBase(IVcpLazyServiceProvider lazyServiceProvider)
    {
        LazyServiceProvider = lazyServiceProvider;
    }

    /// <inheritdoc/>
    public abstract Task<Stream> ExportAsync<T>(ICollection<T> data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new();
    /// <inheritdoc/>
    public virtual async Task<IRemoteStreamContent> ExportAsync<T>(ICollection<T> data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new()
    {
        // Arguments are evaluated left to right, so the export runs before the name is built, and
        // an unsupported file type throws only after the stream exists. Example: "orders" with Csv
        // gives "orders.csv" and "text/csv".
        return new RemoteStreamContent(
            await ExportAsync(data, fileType, cancellationToken),
            fileName + fileType.ToFileExtension(true),
            fileType.ToContentType());
    }
    /// <inheritdoc/>
    public abstract Task<Stream> ExportAsync(DataTable data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default);
    /// <inheritdoc/>
    public virtual async Task<IRemoteStreamContent> ExportAsync(DataTable data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default)
    {
        return new RemoteStreamContent(
            await ExportAsync(data, fileType, cancellationToken),
            fileName + fileType.ToFileExtension(true),
            fileType.ToContentType());
    }
}
