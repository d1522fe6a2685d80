using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 导入实体批处理行结果
/// </summary>
public abstract class ImportEntityBatchRowResultBase<TItems> where TItems : ImportEntityBatchRowBase
{
    /// <summary>
    /// 异常
    /// </summary>
    public virtual Exception? Exception { get; set; }

    /// <summary>
    /// 是否有错误
    /// </summary>
    public virtual bool HasError => Exception != null || TemplateErrors?.Count > 0 || Rows?.Count(p => p.HasError) > 0;

    /// <summary>
    /// 无效行标志符
    /// </summary>
    public string? InvalidRowsToken { get; set; }

    /// <summary>
    /// 无效行文件名
    /// </summary>
    public string? InvalidRowsFileName { get; set; }

    /// <summary>
    /// 行集合
    /// </summary>
    public List<TItems> Rows { get; set; } = new List<TItems>();

    /// <summary>
    /// 模板错误
    /// </summary>
    public List<ValidationResult>? TemplateErrors { get; set; }

    /// <summary>
    /// 获取无效行
    /// </summary>
    public virtual IEnumerable<TItems> GetInvalidRows()
    {
        // Deferred query: it reads Rows when enumerated, so rows added after this call are
        // included.
        return Rows.Where(x => x.HasError);
    }
}

/// <summary>
/// 导入实体批处理行结果
/// </summary>
public class ImportEntityBatchRowResult<T> : ImportEntityBatchRowResultBase<ImportEntityBatchRow<T>>
{
    /// <summary>
    /// 获取行项目集合
    /// </summary>
    public virtual IEnumerable<T> GetRowItems()
    {
        // Returns the item of every row, including rows with errors.
        return Rows.Select(x => x.Row);
    }
}

/// <summary>
/// 导入实体批处理行结果
/// </summary>
public class ImportEntityBatchRowResult : ImportEntityBatchRowResultBase<ImportEntityBatchRow>
{
    /// <summary>
    /// 数据表
    /// </summary>
    public DataTable DataTable { get; protected set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ImportEntityBatchRowResult(DataTable dataTable)
    {
        DataTable = dataTable;
    }

}
