/*
 * Finds the row type a contributor works on by looking for the closed
 * IDataTableBatchRowParserContributor<T> among the interfaces its type implements. The options
 * class calls this when a contributor is added without an explicit row type.
 */
using System;
using System.Reflection;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 表格行解析器辅助类
/// </summary>
public static class DataTableBatchRowParserHelper
{
    /// <summary>
    /// 获取行类型
    /// </summary>
    /// <exception cref="VcpException"></exception>
    public static Type GetRowType(Type contributorType)
    {
        // GetInterfaces includes interfaces inherited from base classes, so
        // ExtraPropertiesDataTableBatchRowParserContributor<Order> yields Order through
        // DataTableBatchRowParserContributorBase<Order>.
        var interfaceTypes = contributorType.GetInterfaces();

        foreach (var interfaceType in interfaceTypes)
        {
            // A type implementing the interface for several row types returns whichever one
            // GetInterfaces lists first, and that order is not defined.
            if (interfaceType.IsGenericType && interfaceType.GetGenericTypeDefinition() == typeof(IDataTableBatchRowParserContributor<>))
            {
                var genericArguments = interfaceType.GetGenericArguments();
                if (genericArguments.Length == 1)
                {
                    return genericArguments[0];
                }
            }
        }

        // Reached only when no closed form of the interface is implemented.
        throw new VcpException("Could not find type of the batch row. " +
                                              "Ensure that given type implements the " +
                                              typeof(IDataTableBatchRowParserContributor<>).AssemblyQualifiedName +
                                              " interface. Given contributor type: " +
                                              contributorType.AssemblyQualifiedName);
    }
}
