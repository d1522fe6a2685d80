/*
 * Checks the content type and extension for each file type, and that an undefined enum value
 * throws from both methods.
 */
using System;
using Xunit;

namespace Ixtetor.Vcp.Batching.Tests;

public class FileTypeTests
{
    [Fact]
    public void Content_types_and_extensions_follow_the_file_type()
    {
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", VcpBatchingFileType.Excel.ToContentType());
        Assert.Equal("text/csv", VcpBatchingFileType.Csv.ToContentType());
        Assert.Equal(".xlsx", VcpBatchingFileType.Excel.ToFileExtension());
        // Passing false is expected to leave out the dot that the default includes.
        Assert.Equal("csv", VcpBatchingFileType.Csv.ToFileExtension(false));

        Assert.Throws<NotImplementedException>(() => ((VcpBatchingFileType)99).ToContentType());
        Assert.Throws<NotImplementedException>(() => ((VcpBatchingFileType)99).ToFileExtension());
    }
}
