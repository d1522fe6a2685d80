/*
 * Row model with typed Name and Price, plus a dictionary for any further keyed values.
 */
using System.Collections.Generic;
using Ixtetor.Vcp.Data;

namespace Ixtetor.Vcp.Batching.Example;

public class ProductRow : IHasExtraProperties
{
    public string? Name { get; set; }

    public decimal Price { get; set; }

    public Dictionary<string, object?> ExtraProperties { get; } = new();
}
