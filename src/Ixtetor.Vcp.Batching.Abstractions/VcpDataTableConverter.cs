/*
 * Converts one DataRow into an object by copying it into a single-row table and running the
 * table-wide ConvertToList on that copy, so single rows and whole tables are mapped the same way.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 数据表转换器,按 <see cref="VcpBatchingDataTableExtensions.ConvertToList{T}"/> 的规则转换单行
/// </summary>
public class VcpDataTableConverter : IVcpDataTableConverter, ITransientDependency
{
    /// <inheritdoc/>
    public virtual T ConvertToItem<T>(DataTable dataTable, DataRow dataRow, Action<T, DataRow, DataColumn, object?> notMappedColumn, Action<T, DataRow, DataColumn, PropertyInfo> columnValueNull)
        where T : class, new()
    {
        var rowTable = dataTable.Clone();
        rowTable.ImportRow(dataRow);

        // The callbacks receive columns of the copy; looking each one up by ordinal in the source
        // table hands the caller its own row and columns instead. Single throws unless exactly one
        // item comes back.
        return rowTable.ConvertToList<T>(
                (item, column, value) => notMappedColumn(item, dataRow, dataTable.Columns[column.Ordinal], value),
                (item, column, propertyInfo) => columnValueNull(item, dataRow, dataTable.Columns[column.Ordinal], propertyInfo))
            .Single();
    }
}
