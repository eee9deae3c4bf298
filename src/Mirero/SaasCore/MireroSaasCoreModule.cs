// Stand-in for the platform's core module: empty, nothing here needs more than ABP's kernel.
using Abp.Modules;

namespace Mirero.SaasCore
{
    /// <summary>
    /// 核心模块
    /// </summary>
    public class MireroSaasCoreModule : AbpModule
    {
    }
}
