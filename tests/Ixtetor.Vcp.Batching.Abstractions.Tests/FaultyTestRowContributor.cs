/*
 * A TestRowContributor that shares the base class's CallLog but throws on purpose, so tests can
 * check how the parser copes when one contributor fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace Ixtetor.Vcp.Batching.Tests;

/// <summary>
/// Throws on every not mapped column and on the column "Boom".
/// </summary>
public class FaultyTestRowContributor : TestRowContributor
{
    public FaultyTestRowContributor(CallLog log)
        : base(log)
    {
    }

    public override void ProcessNotMappedColumn(TestRow item, DataRow dataRow, DataColumn dataColumn, object value)
    {
        throw new InvalidOperationException("not mapped");
    }

    /// <summary>
    /// Returns exactly one result for every header other than Boom. RowParserTests looks for it as
    /// "Name checked".
    /// </summary>
    public override Task<IReadOnlyList<ValidationResult>?> ValidateImportedRowAsync(DataTable dataTable, DataColumn dataColumn, string headerName, IDictionary<string?, object?>? row, object? value, CancellationToken cancellationToken = default)
    {
        // Lets tests check that a throwing contributor does not fail the whole validation.
        if (headerName == "Boom")
        {
            throw new InvalidOperationException("boom");
        }

        return Task.FromResult<IReadOnlyList<ValidationResult>?>(new[] { new ValidationResult(headerName + " checked") });
    }
}
