/*
 * Records and removes the link between a pushed downstream bill and its upstream bill. Loading
 * filters the entity through CheckMayPush, resolves upstream bill info by source name and
 * downstream info by bill type from BillInformation, optionally checks that the upstream bill is
 * approved, and then gives the TargetEntityDo to the manager to save. Removing resolves only the
 * upstream info before the manager deletes. Every failed check throws an Exception with a message,
 * so the save or delete is never reached.
 */
using Abp.Dependency;
using Saas.Auditing;
using Saas.BillPushed.Domain;
using Saas.BillPushed.Domain.Do;
using Saas.BillPushed.Service;
using Saas.BillPushed.Service.Domain;
using Saas.BillPushed.Service.Repositories;
using Saas.Dapper.Entities;
using Saas.InnerData;
using Saas.InnerData.BillInformation;
using Saas.Share;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Saas.BillPushed
{
    public class PushedLinkDown : IPushedLinkDown
        , ITransientDependency
    {
        protected readonly IPushedLinkDownManagerment _pushedLinkDownManagerment;
        protected readonly ILinkDownDapperRepository _linkDownDapperRepository;


        /// <summary>
        /// The constructor sets NullBillInformation; the property is public and settable so it can
        /// be replaced. All bill lookups in this class go through it.
        /// </summary>
        public virtual IBillInformation BillInformation { get; set; }

        public PushedLinkDown(IPushedLinkDownManagerment pushedLinkDownManagerment
            , ILinkDownDapperRepository linkDownDapperRepository)
        {
            _pushedLinkDownManagerment = pushedLinkDownManagerment;
            _linkDownDapperRepository = linkDownDapperRepository;
            BillInformation = NullBillInformation.Instance;
        }

        #region 接口

        public IMayHavePush LoadLinkDown(object entity, bool mustSourceApprove = true)
        {
            // Blocks on the async version; failures surface as the original exception.
            return LoadLinkDownAsync(entity, mustSourceApprove).GetAwaiter().GetResult();
        }

        public async Task<IMayHavePush> LoadLinkDownAsync(object entity, bool mustSourceApprove = true)
        {
            IMayHavePush link = CheckMayPush(entity);

            if (link == null)
            {
                // Entities that are not IMayHavePush, or that have FSourceId 0, are skipped
                // quietly with null instead of an error.
                return null;
            }

            // Only Link is known here; the two checks below fill SourceInfo and TargetInfo, and
            // both must run before the approval check and the save, which read them.
            var entityDo = new TargetEntityDo { Link = link };

            //检查源单,目标单信息
            ChekcSourceBillInfo(entityDo);

            //检查源单,目标单信息
            ChekcTargetBillInfo(entityDo);


            //检查上游单据是否审核
            if (mustSourceApprove)
            {
                // Reads SourceInfo.BillTableName, so ChekcSourceBillInfo must already have run.
                await CheckSourceApproveStatusAsync(entityDo);
            }

            // Reached only after every check passed; the manager builds the row from Link and
            // TargetInfo.
            await _pushedLinkDownManagerment.SavePushedLinkDownAsync(entityDo);

            // Returns the same entity, cast to its link view, as confirmation that a link was
            // saved.
            return link;
        }

        public virtual IMayHavePush RemoveLinkDown(object entity)
        {
            return RemoveLinkDownAsync(entity).GetAwaiter().GetResult();
        }

        public virtual async Task<IMayHavePush> RemoveLinkDownAsync(object entity)
        {
            IMayHavePush link = CheckMayPush(entity);

            if (link == null)
            {
                return null;
            }

            // Only SourceInfo is resolved because removal is keyed by the upstream bill type and
            // this link's Id, so TargetInfo is not needed.
            var ao = new TargetEntityDo { Link = link };
            ChekcSourceBillInfo(ao);

            await _pushedLinkDownManagerment.RemovePushedLinkDownAsync(ao);

            return link;
        }

        #endregion 接口





        #region virtual

        /// <summary>
        /// 检查上游源单是否已审核
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        protected virtual async Task CheckSourceApproveStatusAsync(TargetEntityDo entityDo)
        {
            // Looks up the upstream row by FSourceId in the upstream bill's own table; per the
            // repository contract, null means no such row.
            var ao = await _linkDownDapperRepository
                .GetSourceApproveStatusAsync(entityDo.SourceInfo.BillTableName, entityDo.Link.FSourceId);

            if (ao == null)
            {
                throw new Exception($"Id:[{entityDo.Link.FSourceId}]上游单据不存在!");
            }

            // Any state other than Approved stops the link from being saved.
            if (ao.State != ApproveState.Approved)
            {
                throw new Exception($"Id:[{entityDo.Link.FSourceId}]上游单据未审核!");
            }
        }

        /// <summary>
        /// 检查源单
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        protected virtual void ChekcSourceBillInfo(TargetEntityDo entityDo)
        {
            // The upstream bill is resolved by the name stored on the link, not by a type; an
            // unknown name throws.
            IBillInfo billInfo = BillInformation.GetByBillName(entityDo.Link.FSourceName);

            if (billInfo == null)
            {
                throw new Exception("上游单据信息不存在!");
            }

            entityDo.SourceInfo = billInfo;
        }

        /// <summary>
        /// 检查目标单
        /// </summary>
        /// <param name="entityDo"></param>
        /// <returns></returns>
        protected virtual void ChekcTargetBillInfo(TargetEntityDo entityDo)
        {
            // The downstream side is resolved by the entity's own bill type.
            IBillInfo billInfo = BillInformation.GetByBillType(entityDo.Link.BillType());

            if (billInfo == null)
            {
                throw new Exception("下游单据信息不存在!");
            }
            entityDo.TargetInfo = billInfo;
        }

        /// <summary>
        /// 检查单据否能下拉
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected virtual IMayHavePush CheckMayPush(object entity)
        {

            // An FSourceId of 0 counts as no upstream bill, so null is returned instead of an
            // exception.
            if (!(entity is IMayHavePush link) || link.FSourceId == 0)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(link.FSourceName))
            {
                throw new Exception("上游单据类型不能为空!");
            }

            // This Id becomes TargetId in the saved row and the key for removal, so 0 is rejected.
            if (link.Id == 0)
            {
                throw new Exception("下游单据Id不能为'0'!,请重试");
            }

            return link;
        }


        /// <summary>
        /// Same query as LinkDownBills: null for a non-IPushLink entity, otherwise the links for
        /// its bill type and Id.
        /// </summary>
        public async Task<List<ILinkDown>> GetDownAssociatedAsync(object entity)
        {
            if (!(entity is IPushLink link))
            {
                return null;
            }
            return await _linkDownDapperRepository.GetAllLinkDwonAsync(link.BillType(), link.Id);
        }

        #endregion  virtual
    }
}
