/*
 * Base for importers that read rows of T from a stream, with a second stream passed alongside and
 * an optional callback that maps one import result to another. Subclasses supply both the import
 * and template generation. The base holds only the lazily resolved logger and clock.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;
using Ixtetor.Vcp.Timing;

namespace Ixtetor.Vcp.Batching;

public abstract class ImporterProviderBase : IImporterProvider, ITransientDependency
{
    public IVcpLazyServiceProvider LazyServiceProvider { get; }

    protected ILoggerFactory? LoggerFactory => LazyServiceProvider.LazyGetService<ILoggerFactory>();
    /// <summary>
    /// The logger category is the concrete importer's full type name; without a factory it falls
    /// back to NullLogger.
    /// </summary>
    protected ILogger Logger => LazyServiceProvider.LazyGetService<ILogger>(provider =>
        LoggerFactory?.CreateLogger(GetType().FullName!) ?? NullLogger.Instance);
    protected IClock Clock => LazyServiceProvider.LazyGetService<IClock>();

    protected ImporterProviderBase(IVcpLazyServiceProvider lazyServiceProvider)
    {
        LazyServiceProvider = lazyServiceProvider;
    }

    /// <inheritdoc/>
    public abstract Task<ImportEntityBatchRowResult<T>> ImportAsync<T>(Stream stream, Stream labelingStream, Func<ImportEntityBatchRowResult<T>, ImportEntityBatchRowResult<T>>? importResultCallback = null, CancellationToken cancellationToken = default) where T : class, new();

    /// <inheritdoc/>
    public abstract Task<byte[]> GenerateTemplateBytes<T>(CancellationToken cancellationToken = default) where T : class, new();
}
