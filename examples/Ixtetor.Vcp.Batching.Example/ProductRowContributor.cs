using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching.Example;

/// <summary>
/// Reports a product row whose Name is left empty.
/// </summary>
public class ProductRowContributor : DataTableBatchRowParserContributorBase<ProductRow>
{
    /// <summary>
    /// Checks one cell at a time: only the header name and cell value decide the result, while the
    /// table, column and row arguments go unused.
    /// </summary>
    public override Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default)
    {
        IReadOnlyList<ValidationResult>? results = null;
        // Matches null, DBNull or the empty string only, so whitespace passes, and the header
        // comparison is case-sensitive.
        if (headerName == nameof(ProductRow.Name) && value is null or DBNull or "")
        {
            results = new[] { new ValidationResult($"{headerName} is required.", new[] { headerName }) };
        }

        // Null, not an empty list, stands for a valid cell.
        return Task.FromResult(results);
    }
}
