// Stand-in for the platform's inner data module: empty, since this assembly registers its own
// bill information by convention.
using Abp.Modules;

namespace Saas.InnerData
{
    /// <summary>
    /// 基础数据模块
    /// </summary>
    public class SaasInnerDataModule : AbpModule
    {
    }
}
