using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 导入提供者
/// </summary>
public interface IImporterProvider
{
    /// <summary>
    /// 导入数据
    /// </summary>
    Task<ImportEntityBatchRowResult<T>> ImportAsync<T>(Stream stream, Stream labelingStream, Func<ImportEntityBatchRowResult<T>, ImportEntityBatchRowResult<T>>? importResultCallback = null, CancellationToken cancellationToken = default) where T : class, new();

    /// <summary>
    /// 生成模板
    /// </summary>
    Task<byte[]> GenerateTemplateBytes<T>(CancellationToken cancellationToken = default) where T : class, new();
}
