/*
 * Resolves row parsers for TestRow, which has two contributors, and for NoContributorRow, which
 * has none. The tests check that parsing maps columns and hands null and unmapped cells to the
 * contributors, that validation merges the contributors' results, and that the import hooks reach
 * each contributor.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixtetor.Vcp.Batching.Tests;

public class RowParserTests
{
    private readonly IServiceProvider _serviceProvider = VcpApplication.Create<TestModule>();

    /// <summary>
    /// Supplier matches no TestRow property, so it takes the not-mapped path; the second row has a
    /// null Name.
    /// </summary>
    private static DataTable CreateTable()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Price");
        table.Columns.Add("Supplier");
        table.Rows.Add("Pen", "1.5", "Acme");
        table.Rows.Add(DBNull.Value, "2", "Globex");
        return table;
    }

    [Fact]
    public async Task ParseAsync_maps_the_row_and_hands_null_and_not_mapped_columns_to_the_contributors()
    {
        var parser = _serviceProvider.GetRequiredService<IDataTableBatchRowParser<TestRow>>();
        var table = CreateTable();

        var first = await parser.ParseAsync(table, table.Rows[0], null);
        var second = await parser.ParseAsync(table, table.Rows[1], null);

        Assert.Equal("Pen", first.Name);
        Assert.Equal(1.5m, first.Price);
        // Supplier still arrives in ExtraProperties even though FaultyTestRowContributor throws on
        // every not-mapped column.
        Assert.Equal("Acme", first.ExtraProperties["Supplier"]);
        Assert.Empty(first.NullColumns);
        Assert.Null(second.Name);
        Assert.Equal("Globex", second.ExtraProperties["Supplier"]);
        // The null Name cell is expected to reach a contributor, recorded together with its row.
        Assert.Contains((table.Rows[1], "Name"), second.NullColumns);

        var plain = await _serviceProvider.GetRequiredService<IDataTableBatchRowParser<NoContributorRow>>().ParseAsync(table, table.Rows[0], null);
        Assert.Equal("Pen", plain.Name);
    }

    [Fact]
    public async Task ValidateImportedRowAsync_gathers_the_results_of_all_contributors()
    {
        var parser = _serviceProvider.GetRequiredService<IDataTableBatchRowParser<TestRow>>();
        var table = CreateTable();
        table.Columns.Add("Boom");

        var results = await parser.ValidateImportedRowAsync(table, table.Columns["Name"]!, "Name", null, DBNull.Value);
        // Results from both contributors are merged. Sorting keeps the check independent of
        // contributor order.
        Assert.Equal(new[] { "Name checked", "Name is required" }, results!.Select(r => r.ErrorMessage).OrderBy(m => m));
        // An empty list is expected, not an exception, even though FaultyTestRowContributor throws
        // for Boom.
        Assert.Empty((await parser.ValidateImportedRowAsync(table, table.Columns["Boom"]!, "Boom", null, "x"))!);

        var plain = _serviceProvider.GetRequiredService<IDataTableBatchRowParser<NoContributorRow>>();
        // With no contributors, the result is null rather than an empty list.
        Assert.Null(await plain.ValidateImportedRowAsync(table, table.Columns["Name"]!, "Name", null, DBNull.Value));
    }

    [Fact]
    public async Task Pre_and_post_importing_reach_each_contributor()
    {
        var parser = _serviceProvider.GetRequiredService<IDataTableBatchRowParser<TestRow>>();

        await parser.PreImportingAsync();
        await parser.PostImportingAsync();

        // The singleton CallLog is the same instance the contributors received. Sorting makes the
        // check ignore call order.
        Assert.Equal(
            new[] { "post FaultyTestRowContributor", "post TestRowContributor", "pre FaultyTestRowContributor", "pre TestRowContributor" },
            _serviceProvider.GetRequiredService<CallLog>().OrderBy(x => x, StringComparer.Ordinal));
    }
}
