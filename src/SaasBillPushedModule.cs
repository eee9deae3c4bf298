/*
 * ABP module that loads after its two dependency modules and registers this assembly's classes by
 * convention, so the ITransientDependency types here can be injected.
 */
using Abp.Application.Services;
using Abp.Modules;
using Abp.Reflection.Extensions;
using Mirero.SaasCore;
using Saas.InnerData;
using Saas.InnerData.BillInformation;
using Saas.Share;

namespace Saas.BillPushed
{
    /// <summary>
    /// The listed modules are initialized first, so their services are available here.
    /// </summary>
    [DependsOn(typeof(MireroSaasCoreModule)
     , typeof(SaasInnerDataModule)
    )]
    public class SaasBillPushedModule : AbpModule
    {

        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(System.Reflection.Assembly.GetExecutingAssembly());
        }
    }
}
