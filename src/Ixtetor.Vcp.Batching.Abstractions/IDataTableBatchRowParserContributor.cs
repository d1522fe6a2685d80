using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表格行解析器参与者
/// </summary>
public interface IDataTableBatchRowParserContributor
{
    /// <summary>
    /// 导入前
    /// </summary>
    Task PreContributeAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 导入后
    /// </summary>
    Task PostContributeAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 验证导入的行
    /// </summary>
    Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default);
}
