/*
 * Stub exporter for tests. Each overload returns an in-memory stream of zero bytes whose length
 * equals the collection's item count or the table's row count, and ignores the file type. A test
 * can read the stream length to see how much data was exported.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching.Tests;

public class TestExporterProvider : ExporterProviderBase
{
    public TestExporterProvider(IVcpLazyServiceProvider lazyServiceProvider)
        : base(lazyServiceProvider)
    {
    }

    public override Task<Stream> ExportAsync<T>(ICollection<T> data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default)
    {
        return Task.FromResult<Stream>(new MemoryStream(new byte[data.Count]));
    }

    public override Task<Stream> ExportAsync(DataTable data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default)
    {
        return Task.FromResult<Stream>(new MemoryStream(new byte[data.Rows.Count]));
    }
}
