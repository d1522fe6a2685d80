/*
 * Copies each column the converter could not map to a property of T into the item's extra
 * properties, using the column name as the key.
 */
using System.Data;
using Ixtetor.Vcp.Data;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 额外属性数据表格行解析器参与者
/// </summary>
public class ExtraPropertiesDataTableBatchRowParserContributor<T> :
    DataTableBatchRowParserContributorBase<T>
    where T : IHasExtraProperties
{
    /// <summary>
    /// 处理未映射的列
    /// </summary>
    public override void ProcessNotMappedColumn(T item, DataRow dataRow, DataColumn dataColumn, object value)
    {
        item.SetProperty(dataColumn.ColumnName, value, true);
    }
}
