using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.Content;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 导出提供者
/// </summary>
public interface IExporterProvider
{
    /// <summary>
    /// 导出数据集合
    /// </summary>
    Task<Stream> ExportAsync<T>(ICollection<T> data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new();
    /// <summary>
    /// 导出数据集合为指定名称的文件
    /// </summary>
    Task<IRemoteStreamContent> ExportAsync<T>(ICollection<T> data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default) where T : class, new();
    /// <summary>
    /// 导出数据表
    /// </summary>
    Task<Stream> ExportAsync(DataTable data, VcpBatchingFileType fileType, CancellationToken cancellationToken = default);
    /// <summary>
    /// 导出数据表为指定名称的文件
    /// </summary>
    Task<IRemoteStreamContent> ExportAsync(DataTable data, string fileName, VcpBatchingFileType fileType, CancellationToken cancellationToken = default);
}
