using Abp.Dependency;
using Saas.BillPushed.Domain.Do;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service.Domain
{
    /// <summary>
    /// Each sync method blocks on its async form.
    /// </summary>
    public interface IPushedLinkDownManagerment : ITransientDependency
    {

        /// <summary>
        /// 保存下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        TargetEntityDo SavePushedLinkDown(TargetEntityDo entityDo);

        /// <summary>
        /// 保存下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        Task<TargetEntityDo> SavePushedLinkDownAsync(TargetEntityDo entityDo);

        /// <summary>
        /// 移除下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        TargetEntityDo RemovePushedLinkDown(TargetEntityDo entityDo);


        /// <summary>
        /// 移除下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        Task<TargetEntityDo> RemovePushedLinkDownAsync(TargetEntityDo entityDo);
    }
}
