/*
 * Maps a batching file type to its MIME content type and file extension. Only Excel and Csv are
 * known; any other value throws NotImplementedException.
 */
using System;

namespace Ixtetor.Vcp.Batching;

public static class VcpBatchingAbstractionsExtensions
{
    public static string ToContentType(this VcpBatchingFileType fileType)
    {
        return fileType switch
        {
            VcpBatchingFileType.Excel => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            VcpBatchingFileType.Csv => "text/csv",
            _ => throw new NotImplementedException(),
        };
    }

    public static string ToFileExtension(this VcpBatchingFileType fileType, bool includeDot = true)
    {
        // Example: Excel with includeDot false gives "xlsx", and with the default true gives
        // ".xlsx".
        var dot = includeDot ? "." : string.Empty;
        return fileType switch
        {
            VcpBatchingFileType.Excel => dot + "xlsx",
            VcpBatchingFileType.Csv => dot + "csv",
            _ => throw new NotImplementedException(),
        };
    }
}
