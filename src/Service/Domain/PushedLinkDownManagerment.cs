/*
 * Saves and removes downstream-link rows through the push-target repository, passing the upstream
 * bill type to every call. Callers must pass a TargetEntityDo with SourceInfo filled; saving also
 * needs Link and TargetInfo, because the row is built by ToLinkDown. Each method returns the same
 * object it received, with nothing changed.
 */
using Abp.Dependency;
using Saas.BillPushed.Domain;
using Saas.BillPushed.Domain.Do;
using System;
using System.Threading.Tasks;

namespace Saas.BillPushed.Service.Domain
{
    public class PushedLinkDownManagerment : IPushedLinkDownManagerment
        , ITransientDependency
    {
        protected readonly IPushTargetDapperRepository _pushTargetDapperRepository;

        public virtual Saas.InnerData.BillInformation.IBillInformation BillInformation { get; set; }
        public PushedLinkDownManagerment(IPushTargetDapperRepository pushTargetDapperRepository)
        {
            BillInformation = InnerData.BillInformation.NullBillInformation.Instance;
            _pushTargetDapperRepository = pushTargetDapperRepository;
        }


        /// <summary>
        /// 移除下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        public virtual TargetEntityDo RemovePushedLinkDown(TargetEntityDo entityDo)
        {
            // Synchronous wrapper that blocks on the async method and rethrows its original
            // exception.
            return RemovePushedLinkDownAsync(entityDo).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 移除下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        public virtual async Task<TargetEntityDo> RemovePushedLinkDownAsync(TargetEntityDo entityDo)
        {
            // Removes by the upstream bill type and the downstream entity's Id, which ToLinkDown
            // writes as TargetId when saving.
            await _pushTargetDapperRepository.RemoveLinkDownAsync(entityDo.SourceInfo.BillType
                 , entityDo.Link.Id);
            return entityDo;
        }

        /// <summary>
        /// 保存下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        public virtual TargetEntityDo SavePushedLinkDown(TargetEntityDo entityDo)
        {
            // Synchronous wrapper that blocks on the async method.
            return SavePushedLinkDownAsync(entityDo).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 保存下游关联
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        public virtual async Task<TargetEntityDo> SavePushedLinkDownAsync(TargetEntityDo entityDo)
        {
            // The upstream bill type is passed as sourceType; ToLinkDown copies SourceId, TargetId
            // and TenantId from Link and the names from TargetInfo.
            await _pushTargetDapperRepository.SaveLinkDownAsync(entityDo.SourceInfo.BillType
                , entityDo.ToLinkDown());
            return entityDo;
        }
    }
}
