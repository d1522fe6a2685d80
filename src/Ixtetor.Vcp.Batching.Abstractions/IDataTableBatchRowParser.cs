using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表格行解析器
/// </summary>
public interface IDataTableBatchRowParser<T>
    where T : class, new()
{
    /// <summary>
    /// 导入前
    /// </summary>
    Task PreImportingAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 导入后
    /// </summary>
    Task PostImportingAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 解析单行数据
    /// </summary>
    Task<T> ParseAsync(DataTable dataTable, DataRow dataRow, IDictionary<string?, object?>? row, CancellationToken cancellationToken = default);

    /// <summary>
    /// 验证导入的行
    /// </summary>
    Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default);
}
