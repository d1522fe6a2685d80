/*
 * Supplies do-nothing defaults for every row-parser contributor hook, so a concrete contributor
 * overrides only the steps it needs. The generic base adds the per-item hooks that the default
 * parser calls while it converts a row into T. The non-generic base covers the pre-import and
 * post-import hooks and per-cell validation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Vcp.DependencyInjection;

namespace Ixtetor.Vcp.Batching;

public abstract class DataTableBatchRowParserContributorBase<T> : DataTableBatchRowParserContributorBase, IDataTableBatchRowParserContributor<T>
{
    public virtual void ProcessColumnValueNull(T item, DataRow dataRow, DataColumn dataColumn, PropertyInfo propertyInfo)
    {
    }

    public virtual void ProcessNotMappedColumn(T item, DataRow dataRow, DataColumn dataColumn, object value)
    {
    }

}

public abstract class DataTableBatchRowParserContributorBase : IDataTableBatchRowParserContributor, ITransientDependency
{
    public virtual Task PreContributeAsync(CancellationToken cancellationToken = default)
    {
        return Task.CompletedTask;
    }

    public virtual Task PostContributeAsync(CancellationToken cancellationToken = default)
    {
        return Task.CompletedTask;
    }

    public virtual async Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default)
    {
        await Task.CompletedTask;
        // Null means no findings; the default parser skips null results when it combines them.
        return null;
    }
}
