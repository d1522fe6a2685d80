namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 批处理文件类型
/// </summary>
public enum VcpBatchingFileType
{
    /// <summary>
    /// Excel
    /// </summary>
    Excel,
    /// <summary>
    /// Csv
    /// </summary>
    Csv
}
