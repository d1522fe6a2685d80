using Ixtetor.Vcp.Modularity;

namespace Ixtetor.Vcp.Batching;

/// <summary>
/// 批处理核心模块,其程序集按约定注册数据表转换器
/// </summary>
public class VcpBatchingCoreModule : VcpModule
{
}
