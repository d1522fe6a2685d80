/*
 * Builds the application, resolves the ProductRow parser and parses each row of a small in-memory
 * table, printing its values and extra properties and then validating every cell of that row.
 * Finally it turns the parsed items back into a table and prints that table's column names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using Ixtetor.Vcp;
using Ixtetor.Vcp.Batching;
using Ixtetor.Vcp.Batching.Example;
using Microsoft.Extensions.DependencyInjection;

var serviceProvider = VcpApplication.Create<ExampleModule>();
var parser = serviceProvider.GetRequiredService<IDataTableBatchRowParser<ProductRow>>();

var table = new DataTable();
table.Columns.Add("Name");
table.Columns.Add("Price");
table.Columns.Add("Supplier");
table.Rows.Add("Pen", "1.50", "Acme");
// The DBNull Name in this second row is the case the Name check reports as required.
table.Rows.Add(DBNull.Value, "2.25", "Globex");

var items = new List<ProductRow>();
foreach (DataRow dataRow in table.Rows)
{
    var item = await parser.ParseAsync(table, dataRow, null);
    items.Add(item);
    var extras = string.Join(", ", item.ExtraProperties.Select(p => $"{p.Key}={p.Value}"));
    Console.WriteLine($"Row {items.Count}: Name={item.Name ?? "(null)"}, Price={item.Price}; extra properties: {extras}");

    foreach (DataColumn column in table.Columns)
    {
        var results = await parser.ValidateImportedRowAsync(table, column, column.ColumnName, null, dataRow[column]);
        // A null result means no errors, so it is swapped for an empty array.
        foreach (var result in results ?? Array.Empty<ValidationResult>())
        {
            Console.WriteLine($"  invalid {column.ColumnName}: {result.ErrorMessage}");
        }
    }
}

var exported = items.ToDataTableWithExtraProperties();
Console.WriteLine("Columns of the table made back: " + string.Join(", ", exported.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
