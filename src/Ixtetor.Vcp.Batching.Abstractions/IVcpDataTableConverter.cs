using System;
using System.Data;
using System.Reflection;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表转换器
/// </summary>
public interface IVcpDataTableConverter
{
    /// <summary>
    /// 将数据表中的一行转换为对象
    /// </summary>
    T ConvertToItem<T>(DataTable dataTable, DataRow dataRow, Action<T, DataRow, DataColumn, object?> notMappedColumn, Action<T, DataRow, DataColumn, PropertyInfo> columnValueNull)
        where T : class, new();
}
