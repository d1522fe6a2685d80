/*
 * Row model with string, decimal, int, nullable enum, Guid, date-time-offset and time-span
 * properties, plus an extra-properties dictionary. It also keeps a list of the null cells that
 * contributors report for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ixtetor.Vcp.Data;

namespace Ixtetor.Vcp.Batching.Tests;

public class TestRow : IHasExtraProperties
{
    public string? Name { get; set; }
    public decimal Price { get; set; }
    public int Quantity { get; set; }
    public TestColor? Color { get; set; }
    public Guid Id { get; set; }
    public DateTimeOffset When { get; set; }
    public TimeSpan Duration { get; set; }

    /// <summary>
    /// Getter-only, so callers add entries to this one dictionary rather than replacing it.
    /// </summary>
    public Dictionary<string, object?> ExtraProperties { get; } = new();

    /// <summary>
    /// What the contributors were handed for null values.
    /// </summary>
    public List<(DataRow Row, string Column)> NullColumns { get; } = new();
}
