/*
 * Test contributor for TestRow parsing that writes its pre and post hooks to a shared call log,
 * records null cells on the row, and turns DBNull values into required-field errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching.Tests;

public class TestRowContributor : DataTableBatchRowParserContributorBase<TestRow>
{
    protected CallLog Log { get; }

    public TestRowContributor(CallLog log)
    {
        Log = log;
    }

    public override Task PreContributeAsync(CancellationToken cancellationToken = default)
    {
        // Uses the runtime type name, so a subclass logs its own name; this class logs "pre
        // TestRowContributor".
        Log.Add("pre " + GetType().Name);
        return Task.CompletedTask;
    }

    public override Task PostContributeAsync(CancellationToken cancellationToken = default)
    {
        Log.Add("post " + GetType().Name);
        return Task.CompletedTask;
    }

    public override void ProcessColumnValueNull(TestRow item, DataRow dataRow, DataColumn dataColumn, PropertyInfo propertyInfo)
    {
        // Stores the row and column name so tests can assert which cells were null.
        item.NullColumns.Add((dataRow, dataColumn.ColumnName));
    }

    public override Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default)
    {
        // Only DBNull produces an error; null or any other value returns null, meaning no
        // validation results.
        IReadOnlyList<ValidationResult>? results = value is DBNull ? new[] { new ValidationResult(headerName + " is required") } : null;
        return Task.FromResult(results);
    }
}
