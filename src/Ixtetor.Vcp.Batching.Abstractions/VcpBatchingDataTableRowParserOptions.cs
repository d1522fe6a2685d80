/*
 * Holds, per row type, the contributor types that the default parser resolves for rows of that
 * type. A contributor can be added with its row type given explicitly, implied by generic
 * arguments, or found from the contributor's own interface.
 */
using System;
using System.Collections.Concurrent;
using Ixtetor.Vcp.Collections;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 栏位解析选项
/// </summary>
public class VcpBatchingDataTableRowParserOptions
{
    /// <summary>
    /// 参与者
    /// </summary>
    public ConcurrentDictionary<Type, ITypeList<IDataTableBatchRowParserContributor>> Contributors { get; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public VcpBatchingDataTableRowParserOptions()
    {
        Contributors = new ConcurrentDictionary<Type, ITypeList<IDataTableBatchRowParserContributor>>();
    }

    /// <summary>
    /// 添加参与者
    /// </summary>
    public void AddContributor(Type contributorType)
    {
        // Example: ExtraPropertiesDataTableBatchRowParserContributor<Order> gives row type Order
        // and is filed under it. A type without the generic interface throws VcpException here.
        var rowType = DataTableBatchRowParserHelper.GetRowType(contributorType);
        Add(rowType, contributorType);
    }

    /// <summary>
    /// 添加参与者
    /// </summary>
    public void Add<T, TContributor>() where TContributor : IDataTableBatchRowParserContributor<T>
    {
        // The generic constraint checks at compile time that the contributor matches T; the
        // Type-based overloads do no such check.
        Add<TContributor>(typeof(T));
    }

    /// <summary>
    /// 添加参与者
    /// </summary>
    public void Add<TContributor>(Type rowType) where TContributor : IDataTableBatchRowParserContributor
    {
        Add(rowType, typeof(TContributor));
    }

    /// <summary>
    /// 添加参与者
    /// </summary>
    public void Add(Type rowType, Type contributorType)
    {
        // The list for a row type is created when its first contributor is added.
        if (!Contributors.ContainsKey(rowType))
        {
            Contributors[rowType] = new TypeList<IDataTableBatchRowParserContributor>();
        }

        Contributors[rowType].Add(contributorType);
    }

    /// <summary>
    /// 获取参与者
    /// </summary>
    public ITypeList<IDataTableBatchRowParserContributor>? Get<T>()
    {
        return Get(typeof(T));
    }

    /// <summary>
    /// 获取参与者
    /// </summary>
    public ITypeList<IDataTableBatchRowParserContributor>? Get(Type rowType)
    {
        Contributors.TryGetValue(rowType, out var list);

        // Null when the row type has no entry, not an empty list.
        return list;
    }
}

public class VcpBatchingOptions
{

}
