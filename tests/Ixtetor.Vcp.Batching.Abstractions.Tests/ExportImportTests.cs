/*
 * Builds a fresh container for each test, since xUnit creates a new class instance per test. The
 * tests check which exporter and importer the container resolves, how file names and content types
 * follow the file type, and how import results report errors from rows, exceptions and template
 * checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ixtetor.Vcp.Batching.Tests;

public class ExportImportTests
{
    private readonly IServiceProvider _serviceProvider = VcpApplication.Create<TestModule>();

    [Fact]
    public async Task The_application_exporter_replaces_the_null_one_and_names_its_files()
    {
        var exporter = _serviceProvider.GetRequiredService<IExporterProvider>();
        // The application's TestExporterProvider is expected to be resolved in place of the null
        // exporter.
        Assert.IsType<TestExporterProvider>(exporter);

        var excel = await exporter.ExportAsync(new List<TestRow> { new() }, "name", VcpBatchingFileType.Excel);
        Assert.Equal("name.xlsx", excel.FileName);
        Assert.Equal(VcpBatchingFileType.Excel.ToContentType(), excel.ContentType);
        // The test expects a one-byte stream for one exported item.
        Assert.Equal(1, excel.GetStream().Length);

        var csv = await exporter.ExportAsync(new DataTable(), "name", VcpBatchingFileType.Csv);
        Assert.Equal("name.csv", csv.FileName);
        Assert.Equal("text/csv", csv.ContentType);

        // The null exporter is expected to return an empty stream.
        Assert.Equal(0, (await new NullExporterProvider().ExportAsync(new DataTable(), VcpBatchingFileType.Csv)).Length);
    }

    [Fact]
    public async Task The_null_importer_is_registered_and_imports_no_rows()
    {
        var importer = Assert.IsType<NullImporterProvider>(_serviceProvider.GetRequiredService<IImporterProvider>());

        // Stream.Null reads as empty, and the null importer is expected to return no rows.
        Assert.Empty(await importer.ImportAsync<TestRow>(Stream.Null));
    }

    [Fact]
    public void Import_results_report_their_errors()
    {
        var valid = new ImportEntityBatchRow<TestRow>(new TestRow { Name = "Pen" });
        var invalid = new ImportEntityBatchRow<TestRow>(new TestRow());
        invalid.Errors.Add(new ValidationResult("is required", new[] { "Name", "Label" }));
        var result = new ImportEntityBatchRowResult<TestRow> { Rows = { valid } };

        // HasError stays false until a row with errors is added. An Exception or template errors
        // alone also set it.
        Assert.False(result.HasError);
        result.Rows.Add(invalid);
        Assert.True(result.HasError);
        Assert.Equal(new[] { invalid }, result.GetInvalidRows());
        Assert.Equal(new[] { valid.Row, invalid.Row }, result.GetRowItems());
        // Each member name of a ValidationResult gives its own "member: message" line, and the
        // lines are joined by Environment.NewLine. A row with no errors gives an empty string.
        Assert.Equal("Name: is required" + Environment.NewLine + "Label: is required", invalid.GetErrorString());
        Assert.Equal(string.Empty, valid.GetErrorString());

        Assert.True(new ImportEntityBatchRowResult<TestRow> { Exception = new Exception() }.HasError);
        Assert.True(new ImportEntityBatchRowResult(new DataTable()) { TemplateErrors = new() { new ValidationResult("bad") } }.HasError);
    }
}
