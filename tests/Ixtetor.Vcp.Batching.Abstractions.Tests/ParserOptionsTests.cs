/*
 * Checks that contributors are listed per row type in the order they were added, that a row type
 * with none gives null, and that a non-contributor type is rejected.
 */
using Xunit;

namespace Ixtetor.Vcp.Batching.Tests;

public class ParserOptionsTests
{
    [Fact]
    public void Contributors_are_listed_by_row_type()
    {
        var options = new VcpBatchingDataTableRowParserOptions();

        options.Add<TestRow, TestRowContributor>();
        // No row type is passed here; it is expected to be found from the contributor type.
        options.AddContributor(typeof(FaultyTestRowContributor));

        Assert.Equal(new[] { typeof(TestRowContributor), typeof(FaultyTestRowContributor) }, options.Get<TestRow>()!);
        Assert.Null(options.Get<NoContributorRow>());
        Assert.Throws<VcpException>(() => options.AddContributor(typeof(NoContributorRow)));
    }
}
