/*
 * Fallback importer that performs no import. Only the single-stream ImportAsync<T> returns data,
 * and it completes with an empty collection. Template generation and the three overloads taking a
 * labeling stream throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching;

[Dependency(TryRegister = true)]
public class NullImporterProvider : IImporterProvider, IDataTableImporterProvider, ISingletonDependency
{
    /// <inheritdoc/>
    public Task<byte[]> GenerateTemplateBytes<T>(CancellationToken cancellationToken = default) where T : class, new()
    {
        // These methods are not async, so the exception is thrown at the call itself rather than
        // stored in a returned task.
        throw new NotImplementedException();
    }

    /// <inheritdoc/>
    public Task<IReadOnlyCollection<T>> ImportAsync<T>(Stream stream) where T : class, new()
    {
        // The cast is needed because Task.FromResult would otherwise infer Task<T[]>, which does
        // not convert to Task<IReadOnlyCollection<T>>.
        return Task.FromResult((IReadOnlyCollection<T>)Array.Empty<T>());
    }

    /// <inheritdoc/>
    public Task<ImportEntityBatchRowResult<T>> ImportAsync<T>(Stream stream, Stream labelingStream, Func<ImportEntityBatchRowResult<T>, ImportEntityBatchRowResult<T>>? importResultCallback = null, CancellationToken cancellationToken = default) where T : class, new()
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc/>
    public Task<ImportEntityBatchRowResult> ImportAsync(Stream stream, Stream labelingStream, Func<ImportEntityBatchRowResult, ImportEntityBatchRowResult>? importResultCallback = null, CancellationToken cancellationToken = default)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc/>
    public Task<ImportEntityBatchRowResult<T>> ImportAsync<T>(DataTable datatable, Stream stream, Stream labelingStream, IDataTableBatchRowParser<T> rowParser, Func<ImportEntityBatchRowResult, ImportEntityBatchRowResult>? importResultCallback = null, CancellationToken cancellationToken = default) where T : class, new()
    {
        throw new NotImplementedException();
    }
}
