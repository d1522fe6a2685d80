using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 导入实体批处理行基础类
/// </summary>
public abstract class ImportEntityBatchRowBase
{
    /// <summary>
    /// 错误信息
    /// </summary>
    public List<ValidationResult> Errors { get; protected set; }

    /// <summary>
    /// 是否有错误
    /// </summary>
    public virtual bool HasError => Errors?.Count > 0;

    /// <summary>
    /// 键值对
    /// </summary>
    public virtual Dictionary<string, object?>? Values { get; set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    protected ImportEntityBatchRowBase()
    {
        Errors = new List<ValidationResult>();
    }

    /// <summary>
    /// 获取错误
    /// </summary>
    public virtual string GetErrorString()
    {
        // Errors has a protected setter, so a subclass may leave it null; that case and an empty
        // list both give an empty string.
        if (Errors == null || Errors.Count == 0)
        {
            return string.Empty;
        }

        // One line per member name of each result, e.g. an error on two members yields two lines;
        // a result with no member names adds nothing, so its message is not shown.
        return Errors
            .SelectMany(x => x.MemberNames.Select(m => m + ": " + x.ErrorMessage))
            .JoinAsString(Environment.NewLine);

    }
}

/// <summary>
/// 导入实体批处理行
/// </summary>
public class ImportEntityBatchRow<T> : ImportEntityBatchRowBase
{
    /// <summary>
    /// 行数据
    /// </summary>
    public T Row { get; protected set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ImportEntityBatchRow(T row)
    {
        Row = row;
    }
}

/// <summary>
/// 导入实体批处理行
/// </summary>
public class ImportEntityBatchRow : ImportEntityBatchRowBase
{
    /// <summary>
    /// 行数据
    /// </summary>
    public object Row { get; protected set; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public ImportEntityBatchRow(object row)
    {
        Row = row;
    }
}
