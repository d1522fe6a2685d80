using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表导入提供者
/// </summary>
public interface IDataTableImporterProvider
{
    /// <summary>
    /// 导入数据表
    /// </summary>
    Task<ImportEntityBatchRowResult> ImportAsync(Stream stream, Stream labelingStream, Func<ImportEntityBatchRowResult, ImportEntityBatchRowResult>? importResultCallback = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// 使用行解析器导入数据表
    /// </summary>
    Task<ImportEntityBatchRowResult<T>> ImportAsync<T>(DataTable datatable, Stream stream, Stream labelingStream, IDataTableBatchRowParser<T> rowParser, Func<ImportEntityBatchRowResult, ImportEntityBatchRowResult>? importResultCallback = null, CancellationToken cancellationToken = default) where T : class, new();
}
