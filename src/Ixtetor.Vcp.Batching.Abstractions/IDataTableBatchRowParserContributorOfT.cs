using System.Data;
using System.Reflection;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表格行解析器参与者
/// </summary>
public interface IDataTableBatchRowParserContributor<T> : IDataTableBatchRowParserContributor
{
    /// <summary>
    /// 处理值为空的列
    /// </summary>
    void ProcessColumnValueNull(T item, DataRow dataRow, DataColumn dataColumn, PropertyInfo propertyInfo);

    /// <summary>
    /// 处理未映射的列
    /// </summary>
    void ProcessNotMappedColumn(T item, DataRow dataRow, DataColumn dataColumn, object value);
}
