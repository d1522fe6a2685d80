/*
 * Tests the DataTable extensions both ways. ConvertToList maps columns to properties whatever
 * their case and converts text to numbers, enums, Guids, dates and time spans. It sends null cells
 * and unmatched columns to callbacks or to extra properties. ToDataTableWithExtraProperties writes
 * properties and extra properties out as columns that convert back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace Ixtetor.Vcp.Batching.Tests;

public class DataTableExtensionsTests
{
    [Fact]
    public void ConvertToList_maps_columns_whatever_their_case_and_converts_values()
    {
        var table = new DataTable();
        table.Columns.Add("name");
        table.Columns.Add("PRICE");
        // Typed as object so one column can hold both "green" and 1; the test expects the enum to
        // be matched by name in one row and by value in the other.
        table.Columns.Add("Color", typeof(object));
        table.Columns.Add("Id");
        table.Columns.Add("When");
        table.Columns.Add("Duration");
        var id = Guid.NewGuid();
        table.Rows.Add("Pen", "1.5", "green", id.ToString(), "2026-01-02T03:04:05Z", "01:30:00");
        table.Rows.Add("Cup", "2", 1, id.ToString(), "2026-01-02T03:04:05Z", "00:00:10");

        var items = table.ConvertToList<TestRow>();

        Assert.Equal(new[] { "Pen", "Cup" }, items.Select(x => x.Name));
        Assert.Equal(1.5m, items[0].Price);
        Assert.Equal(new TestColor?[] { TestColor.Green, TestColor.Red }, items.Select(x => x.Color));
        Assert.Equal(id, items[0].Id);
        Assert.Equal(new DateTimeOffset(2026, 1, 2, 3, 4, 5, TimeSpan.Zero), items[0].When);
        Assert.Equal(TimeSpan.FromMinutes(90), items[0].Duration);
    }

    [Fact]
    public void ConvertToList_hands_on_null_values_and_columns_that_map_to_no_property()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Quantity", typeof(int));
        table.Columns.Add("Color", typeof(object));
        table.Columns.Add("Other");
        table.Columns.Add("Extra_Tag");
        table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, "x", "blue");

        var item = table.ConvertToList<TestRow>().Single();
        Assert.Null(item.Name);
        // A null cell for an int property leaves the default 0 instead of failing.
        Assert.Equal(0, item.Quantity);
        Assert.Null(item.Color);
        // Without callbacks, the Extra_ prefix is cut off and the value is stored in
        // ExtraProperties under "Tag".
        Assert.Equal("blue", item.ExtraProperties["Tag"]);

        var nullColumns = new List<string>();
        var notMapped = new List<string>();
        // With callbacks given, the test expects each null cell reported in column order, and both
        // Other and Extra_Tag reported as not mapped.
        table.ConvertToList<TestRow>((_, column, value) => notMapped.Add($"{column.ColumnName}={value}"), (_, column, _) => nullColumns.Add(column.ColumnName));
        Assert.Equal(new[] { "Name", "Quantity", "Color" }, nullColumns);
        Assert.Equal(new[] { "Other=x", "Extra_Tag=blue" }, notMapped);

        Assert.Throws<ArgumentNullException>(() => ((DataTable)null!).ConvertToList<TestRow>());
    }

    [Fact]
    public void ToDataTableWithExtraProperties_writes_simple_properties_and_extras_and_converts_back()
    {
        var first = new TestRow { Name = "Pen", Price = 1.5m, Color = TestColor.Green };
        first.ExtraProperties["Tag"] = "blue";
        var second = new TestRow { Name = null, Duration = TimeSpan.FromHours(1) };
        second.ExtraProperties["Shelf"] = 3;

        var table = new List<TestRow> { first, second }.ToDataTableWithExtraProperties();

        // The test expects property columns sorted by name, followed by one Extra_ column for each
        // extra key found on any item.
        Assert.Equal(new[] { "Color", "Duration", "Id", "Name", "Price", "Quantity", "When", "Extra_Shelf", "Extra_Tag" },
            table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // The enum column is expected to be typed as byte, with Green stored as 2.
        Assert.Equal(typeof(byte), table.Columns["Color"]!.DataType);
        Assert.Equal((byte)2, table.Rows[0]["Color"]);
        Assert.Equal(DBNull.Value, table.Rows[1]["Name"]);
        // A missing extra key and a null property both give DBNull.
        Assert.Equal(DBNull.Value, table.Rows[1]["Extra_Tag"]);

        var back = table.ConvertToList<TestRow>();
        Assert.Equal(TestColor.Green, back[0].Color);
        Assert.Equal(1.5m, back[0].Price);
        Assert.Equal(TimeSpan.FromHours(1), back[1].Duration);
        Assert.Equal(3, back[1].ExtraProperties["Shelf"]);

        // No items means no columns at all.
        Assert.Empty(new List<TestRow>().ToDataTableWithExtraProperties().Columns);
    }
}
