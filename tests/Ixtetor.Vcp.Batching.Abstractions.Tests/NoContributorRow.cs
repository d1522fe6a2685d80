/*
 * Row type that no contributor handles, used for the contributor-free paths.
 */
namespace Ixtetor.Vcp.Batching.Tests;

public class NoContributorRow
{
    public string? Name { get; set; }
}
